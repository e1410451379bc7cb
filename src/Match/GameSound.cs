/*
 * Owns three sound players for a match (effects, crowd cheers and commentary), each a
 * TSoundManager keyed by its own enum, with their GameObjects grouped under one "[SOUND]" root.
 * Initialize must run first: it builds the players, registers their clips and applies volumes from
 * GameSetting. The Set*Volume methods can be called again whenever settings change. Callers go
 * through the Play/Stop wrappers, which drop the call when the player is missing or, for effects
 * and cheers, when the volume setting is zero. Cheers and commentary both keep their enum's Max
 * value as a spare slot: a clip loaded by file path is swapped into it before playing, and
 * commentary lines are queued by a CommentaryManager that Update ticks each frame.
 */
namespace Match
{
	using UnityEngine;
	using System;
	using System.Collections;
	using System.Collections.Generic;

	public class GameSound
	{
		public GameSound()
		{

		}

		protected SoundPlayer	sndEffect		{ get; set; }
		protected SoundCheer	sndCheer		{ get; set; }
		protected SoundCommentary sndCommentary	{ get; set; }

		/// <summary>
		/// Checks only the Max slot, which PlayCheer(string) fills, so cheers started by type are
		/// not seen here. Valid only after Initialize.
		/// </summary>
		public bool isPlayingCheer			{ get { return sndCheer.IsPlaying(CheerSoundType.Max); } }
		/// <summary>
		/// Commentary always plays through the Max slot, so this covers every line the queue has
		/// started.
		/// </summary>
		public bool isPlayingCommentary		{ get { return sndCommentary.IsPlaying(CommentarySoundType.Max); } }

		//-------------------------------------------------------------------------------------------
		// Set Volume - ボリューの変更
		//-------------------------------------------------------------------------------------------
		public void SetEffectVolume()
		{
			// Final volume is group gain times the percent setting over 100. With a group value of
			// 1.0 and a setting of 80, 1.0 * 80 * 0.01 gives 0.8. With the play switch off, the
			// volume is set to 0 and playback is not stopped.
			if (this.sndEffect != null)
			{
				if (GameSetting.GetSetting_Bool(SettingType.Play_EFFECT))
				{
					this.sndEffect.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Effect) * GameSetting.GetSetting_Float(SettingType.Volume_EFFECT) * 0.01f);
				}
				else
				{
					this.sndEffect.SetVolume(0f);
				}
			}
		}

		public void SetCheerVolume()
		{
			// Same formula as the effect volume, using the cheer group value and the cheer-song
			// settings.
			if (this.sndCheer != null)
			{
				if (GameSetting.GetSetting_Bool(SettingType.Play_CHEERSONG))
				{
					this.sndCheer.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Cheer) * GameSetting.GetSetting_Float(SettingType.Volume_CHEERSONG) * 0.01f);
				}
				else
				{
					this.sndCheer.SetVolume(0f);
				}
			}
		}

		public void SetCommentaryVolume()
		{
			if (this.sndCommentary != null)
			{
				if (GameSetting.GetSetting_Bool(SettingType.Play_COMMENTARY))
				{
					this.sndCommentary.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Commentary) * GameSetting.GetSetting_Float(SettingType.Volume_COMMENTARY) * 0.01f);
				}
				else
				{
					this.sndCommentary.SetVolume(0f);
				}
			}
		}

		public void Initialize()
		{
			// Reuses an existing "[SOUND]" object if the scene has one, so every player hangs
			// under one root; otherwise a new one is made.
			GameObject root = GameObject.Find("[SOUND]");

			if ((null == root))
			{
				root = new GameObject("[SOUND]");
			}

			//-------------------------------------------------------------------------------------------
			// SE
			//-------------------------------------------------------------------------------------------
			this.sndEffect = new SoundPlayer();

			// Each player gets its own new child object; the player exposes it as goRoot, and it
			// is then reparented under the root.
			this.sndEffect.Initialize(new GameObject("Effect"));
			this.sndEffect.goRoot.transform.SetParent(root.transform);

			//-------------------------------------------------------------------------------------------
			// Cheer
			//-------------------------------------------------------------------------------------------
			this.sndCheer = new SoundCheer();

			this.sndCheer.Initialize(new GameObject("Cheer"));
			this.sndCheer.goRoot.transform.SetParent(root.transform);

			//-------------------------------------------------------------------------------------------
			// Commentary
			//-------------------------------------------------------------------------------------------
			this.sndCommentary = new SoundCommentary();

			this.sndCommentary.Initialize(new GameObject("Commentary"));
			this.sndCommentary.goRoot.transform.SetParent(root.transform);

			//-------------------------------------------------------------------------------------------
			// Volume
			//-------------------------------------------------------------------------------------------
			SetEffectVolume();
			// Volumes are applied only after all three players exist, since each setter skips a
			// null player.
			SetCheerVolume();
			SetCommentaryVolume();
		}

		public void Destroy()
		{
			// Only the references are dropped. The null checks in Update, the volume setters and
			// the Play/Stop wrappers then turn those calls into no-ops.
			this.sndEffect		= null;
			this.sndCheer		= null;
			this.sndCommentary	= null;
		}

		public void Update()
		{
			// Only commentary needs a per-frame tick, so its CommentaryManager can start queued
			// lines.
			if( this.sndCommentary != null ) {
				this.sndCommentary.Update();
			}
		}

		public void Pause()
		{
			// Pause and UnPause use all three players without null checks, so they need Initialize
			// to have run and Destroy not to have.
			this.sndEffect.Pause();
			this.sndCheer.Pause();
			this.sndCommentary.Pause();
		}

		public void UnPause()
		{
			this.sndEffect.UnPause();
			this.sndCheer.UnPause();
			this.sndCommentary.UnPause();

			// Settings are read again after resuming, so a volume or on/off change made while
			// paused takes effect.
			SetEffectVolume();
			SetCheerVolume();
			SetCommentaryVolume();
		}

		//-----------------------------------------------------------------------------
		// Controller for SE
		//-----------------------------------------------------------------------------
		public void PlaySound(EffectSoundType sndType)
		{
			if (this.sndEffect == null) return;

			// A volume setting of exactly 0 skips the call; the Play_EFFECT switch is not checked
			// here, only in SetEffectVolume.
			if( GameSetting.GetSetting_Float( SettingType.Volume_EFFECT ) == 0.0f ) return;

			this.sndEffect.Play(sndType, bOneShot: true, delay: 0f, fadeTime: 0f);
		}

		public void StopSound(EffectSoundType sndType, float fadeTime = 0f)
		{
			if (this.sndEffect == null) return;

			this.sndEffect.Stop(sndType, fadeTime);
		}

		//-----------------------------------------------------------------------------
		// Controller for Cheer
		//-----------------------------------------------------------------------------
		public void PlayCheer(CheerSoundType sndType)
		{
			if (this.sndCheer == null) return;

			if( GameSetting.GetSetting_Float( SettingType.Volume_CHEERSONG ) == 0.0f ) return;

			// Break is called on the cheer player before every new cheer, whether it is played by
			// type or by file path.
			this.sndCheer.Break();
			this.sndCheer.Play(sndType, bOneShot: true, delay: 0f, fadeTime: 0f);
		}

		public void PlayCheer(string cheer)
		{
			if (this.sndCheer == null) return;

			if( GameSetting.GetSetting_Float( SettingType.Volume_CHEERSONG ) == 0.0f ) return;

			this.sndCheer.Break();
			this.sndCheer.PlayCheer(cheer);
		}

		public void StopCheer(float fadeTime = 1.0f)
		{
			if (this.sndCheer == null) return;

			this.sndCheer.StopCheer(fadeTime);
		}

		//-----------------------------------------------------------------------------
		// Controller for Commentary
		//-----------------------------------------------------------------------------
		public void PlayCommentary(CommentarySituation type)
		{
			if (this.sndCommentary == null) return;

			// Unlike effects and cheers, commentary has no volume check here; the situation goes
			// to the CommentaryManager, which plays lines through PlayCommentaryFunc.
			this.sndCommentary.PlayCommentary(type);
		}

		public void StopCommentary()
		{
			if( this.sndCommentary == null ) return;

			this.sndCommentary.StopCommentary();
		}

		//*****************************************************************************

		//-----------------------------------------------------------------------------
		//-----------------------------------------------------------------------------
		public class SoundCheer : TSoundManager<CheerSoundType>
		{
			/// <summary>
			/// Hashes a cheer type by its integer value and compares with ==; one shared instance
			/// is passed to the base Initialize.
			/// </summary>
			private sealed class KeyComparer : IEqualityComparer<CheerSoundType>
			{
				public int GetHashCode(CheerSoundType obj) { return (int)obj; }
				public bool Equals(CheerSoundType x, CheerSoundType y) { return x == y; }
				public static IEqualityComparer<CheerSoundType> comparer = new KeyComparer();
			}

			public SoundCheer()
			{

			}

			/// <summary>
			/// Clip cache keyed by file path and shared by typed cheers and path cheers, so a file
			/// is loaded once; Destroy unloads the audio data of each entry.
			/// </summary>
			private Dictionary<string, AudioClip> dicClip;

			public bool Initialize(GameObject root)
			{
				dicClip = new Dictionary<string, AudioClip>();

				// Registers a clip for each type from Hit_Home up to, but not including, Max, then
				// adds Max with no clip as the slot PlayCheer(string) fills. Returns true even
				// when the base Initialize fails.
				if( Initialize(root, KeyComparer.comparer) == true )
				{
					for( CheerSoundType cT = CheerSoundType.Hit_Home; cT < CheerSoundType.Max; ++cT ) {
						AddSound(cT);
					}

					Add(CheerSoundType.Max, null, 1.0f, false);
				}

				return( true );
			}

			public new void Destroy()
			{
				base.Destroy();

				foreach( KeyValuePair<string, AudioClip> kvp in dicClip )
				{
					kvp.Value.UnloadAudioData();
				}
				
				dicClip.Clear();
			}

			private void AddSound(CheerSoundType type)
			{
				SoundData sdata = AppSound.GetSound(SoundGroupType.Cheer, (int)type);

				// Types with no sound data, or whose clip fails to load, are left unregistered.
				if (sdata == null) return;

				AudioClip clip = Singleton<AssetManager>.Inst.LoadAssetRes<AudioClip>( RESOURCE_TYPE.Sound, "cheersong", sdata.filepath );

				if (null != clip)
				{
					// When two types share a file path, only the first clip is stored in the
					// cache.
					if( !dicClip.ContainsKey( sdata.filepath ) )
					{
						dicClip.Add( sdata.filepath, clip );
					}

					// adjustVolume is a percent, so 80 becomes a per-clip scale of 0.8.
					Add(type, clip, sdata.adjustVolume / 100f, sdata.loop);
				}
			}

			public void PlayCheer(string filepath)
			{
				AudioClip clip = null;

				// On first use the clip is loaded from the "cheersong" group and cached. A failed
				// load is not cached, so the next call with that path tries again.
				if( !dicClip.ContainsKey( filepath ) )
				{
					clip = Singleton<AssetManager>.Inst.LoadAssetRes<AudioClip>( RESOURCE_TYPE.Sound, "cheersong", filepath );

					if( null != clip )
					{
						dicClip.Add( filepath, clip );
					}
				}
				else
				{
					dicClip.TryGetValue( filepath, out clip );
				}
				
				if( null != clip )
				{
					// The clip is swapped into the shared Max slot, so a new path cheer replaces
					// whatever that slot held.
					ApplyClip( CheerSoundType.Max, clip );
					Play(CheerSoundType.Max, bOneShot: true, delay: 0f, fadeTime: 0f);
				}
			}

			public void StopCheer(float fadeTime)
			{
				// Stops every typed slot and then the Max slot, so both kinds of cheer end with
				// the same fade.
				for( CheerSoundType cT = CheerSoundType.Hit_Home; cT < CheerSoundType.Max; ++cT ) {
					Stop( cT, fadeTime );
				}

				Stop( CheerSoundType.Max, fadeTime );
			}
		}

		//-----------------------------------------------------------------------------
		//-----------------------------------------------------------------------------
		public class SoundCommentary : TSoundManager<CommentarySoundType>
		{
			private sealed class KeyComparer : IEqualityComparer<CommentarySoundType>
			{
				public int GetHashCode(CommentarySoundType obj) { return (int)obj; }
				public bool Equals(CommentarySoundType x, CommentarySoundType y) { return x == y; }
				public static IEqualityComparer<CommentarySoundType> comparer = new KeyComparer();
			}

			public SoundCommentary()
			{
			}

			//コメンタリー再生管理クラス
			//会話テキストなどの再生のキューイングをするクラスです
			private CommentaryManager commentaryMgr { get; set; }
			private Dictionary<string, AudioClip> dicClip;

			public bool Initialize(GameObject root)
			{
				// The manager gets two callbacks into this player: one plays a file path, and one
				// asks whether the Max slot is still playing. It uses them to queue lines.
				commentaryMgr = new CommentaryManager( new Action<string>( PlayCommentaryFunc ), new Func<bool>( IsPlayingCommentary ) );
				dicClip = new Dictionary<string, AudioClip>();

				if( Initialize(root, KeyComparer.comparer) == true )
				{
					// Only the clip-less Max slot is registered; every commentary line is loaded
					// on demand by path.
					Add(CommentarySoundType.Max, null, 1.0f, false);
				}

				return( true );
			}

			public new void Destroy()
			{
				base.Destroy();

				foreach( KeyValuePair<string, AudioClip> kvp in dicClip )
				{
					kvp.Value.UnloadAudioData();
				}
				
				dicClip.Clear();
			}

			public void Update()
			{
				// Requires Initialize, which creates commentaryMgr.
				commentaryMgr.Update();
			}

			public bool IsPlayingCommentary()
			{
				return IsPlaying(CommentarySoundType.Max);
			}

			public void PlayCommentary(CommentarySituation type)
			{
				commentaryMgr.PlayCommentary(type);
			}

			private void PlayCommentaryFunc(string filepath)
			{
				AudioClip clip = null;

				if( !dicClip.ContainsKey( filepath ) )
				{
					// Loaded from the "commentary" group and cached by path, the same way as path
					// cheers; a failed load is tried again on the next request.
					clip = Singleton<AssetManager>.Inst.LoadAssetRes<AudioClip>( RESOURCE_TYPE.Sound, "commentary", filepath );

					if( null != clip )
					{
						dicClip.Add( filepath, clip );
					}
				}
				else
				{
					dicClip.TryGetValue( filepath, out clip );
				}
				
				if( null != clip )
				{
					ApplyClip( CommentarySoundType.Max, clip );
					Play(CommentarySoundType.Max, bOneShot: true, delay: 0f, fadeTime: 0f);
				}
			}

			public void StopCommentary()
			{
				Stop( CommentarySoundType.Max, 0f );
			}
		}

		public class SoundPlayer : TSoundManager<EffectSoundType>
		{
			private sealed class KeyComparer : IEqualityComparer<EffectSoundType>
			{
				public int GetHashCode(EffectSoundType obj) { return (int)obj; }
				public bool Equals(EffectSoundType x, EffectSoundType y) { return x == y; }
				public static IEqualityComparer<EffectSoundType> comparer = new KeyComparer();
			}

			public SoundPlayer()
			{

			}

			public bool Initialize(GameObject root)
			{
				// Registers two separate type ranges, CallBall up to Max and InGameStart up to
				// Max_InGame, and neither end value is registered. Returns true regardless.
				if (Initialize(root, KeyComparer.comparer) == true)
				{
					for (EffectSoundType eT = EffectSoundType.CallBall; eT < EffectSoundType.Max; ++eT)
					{
						AddSound(eT);
					}

					for (EffectSoundType eT = EffectSoundType.InGameStart; eT < EffectSoundType.Max_InGame; ++eT) {
						AddSound(eT);
					}
				}
				return (true);
			}

			public new void Destroy()
			{
				base.Destroy();
			}

			private void AddSound(EffectSoundType type)
			{
				SoundData sdata = AppSound.GetSound(SoundGroupType.Effect, (int)type);

				if (sdata == null) return;

				// Effects load from Resources under "Sound/" and are not cached here, so Destroy
				// has no clips to unload.
				AudioClip clip = Resources.Load<AudioClip>(string.Format("Sound/{0}", sdata.filepath));

				if (null != clip)
				{
					Add(type, clip, sdata.adjustVolume / 100.0f, sdata.loop);
				}
			}
		}
		//*****************************************************************************
	}
}
