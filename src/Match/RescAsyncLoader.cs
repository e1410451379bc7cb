/*
 * Runs the RescLoader resource list as a coroutine on the given MonoBehaviour instead of in one
 * call. Loading returns at once, so callers poll isDone and loadRatio.
 */
namespace Match
{
	using System.Collections;
	using UnityEngine;

	public class RescAsyncLoader : RescLoader
	{
		public RescAsyncLoader(MonoBehaviour gc)
		{
			gcLoad = gc;
		}

		public MonoBehaviour gcLoad { get; private set; }

		private Coroutine loadRoutine;

		public override bool Loading()
		{
			loadRoutine = gcLoad.StartCoroutine(LoadAsync());

			return (true);
		}

		public override void Break()
		{
			if (loadRoutine != null)
			{
				// Stopping the coroutine partway leaves isDone false; the base then clears the
				// list.
				gcLoad.StopCoroutine(loadRoutine);
				loadRoutine = null;
			}

			base.Break();
		}

		private IEnumerator LoadAsync()
		{
			LOG("[LOAD.A] {0} : game resc({1:00}) loadB starting.~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~",
				Now(), rescCount);

			isDone = false;
			loadCount = 0;

			yield return null;
			for (int i = 0; i < rescCount; i++)
			{
				IGameResc resc = rescList[i];
				// Load is retried once per frame until it returns true, so loadCount counts only
				// successes and the loop stays on a resource until it succeeds.
				while (true)
				{
					bool result = resc.Load();
					if (!result)
					{
						yield return null;
					}
					else
					{
						loadCount++;

						LOG("[LOAD.A] {0} : game resc({1:00}.{2}) load step {3}",
							Now(), loadCount, resc.type.ToString(), (result == false) ? "failed!" : "ok!"
						);
						break;
					}
				}

				yield return null;
			}

			LOG("[LOAD.A] {0} : game resc({1:00}) load complete.~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~",
				Now(), rescCount
			);

			yield return null;

			isDone = true;
		}
	}
}
