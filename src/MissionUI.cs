/*
 * Base for mission tabs: exposes a serialized title ID that MissionBoxUI shows, plus an Apply hook
 * and a required Refresh.
 */
using Unit;
using UnityEngine;

public abstract class MissionUI : UIBase
{
	[SerializeField]
	protected UnitStringUI unitStringUI;

	[SerializeField]
	protected int titleID;

	public int TitleID
	{
		get
		{
			return this.titleID;
		}
	}

	public virtual void Apply()
	{
	}

	public abstract void Refresh();

	protected abstract void ApplyString();
}
