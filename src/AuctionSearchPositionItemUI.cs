using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// AuctionSearchPositionItemUI
/// SearchPositionPopup Component
/// </summary>
public class AuctionSearchPositionItemUI : UIBase
{
	/// <summary>
	/// SearchKeyType
	/// </summary>
	public enum SearchKeyType
	{
		/// <summary>
		/// 포지션별
		/// </summary>
		Position = 0,
		/// <summary>
		/// 전체
		/// </summary>
		All,
		/// <summary>
		/// 투수
		/// </summary>
		Pitcher,
		/// <summary>
		/// 타자
		/// </summary>
		Batter,
	}

	/// <summary>
	/// PositionType
	/// </summary>
	public enum PositionType
	{
		/// <summary>
		/// 투수
		/// </summary>
		Pitcher = 0,
		/// <summary>
		/// 타자
		/// </summary>
		Batter,
	}

	#region inspector serializeField
	[SerializeField]
	private SearchKeyType keyType = SearchKeyType.Position;
	/// <summary>
	/// Initial state comes from the inspector. checkedUIGroup reflects it only after Apply, Check
	/// or Refresh runs.
	/// </summary>
	[SerializeField]
	private bool isChecked = false;

	[SerializeField]
	private PlayerPosition position;

	[SerializeField]
	private Text text_Title = null;
	[SerializeField]
	private GameObject checkedUIGroup = null;
	[SerializeField]
	private ColorSetter colorSetter = null;
	#endregion
	/// <summary>
	/// Raised only from a click, after the toggle, with this item. Apply and Check do not raise it.
	/// </summary>
	public System.Action<AuctionSearchPositionItemUI> onCheck = null;

	/// <summary>
	/// keyType
	/// </summary>
	public SearchKeyType KeyType
	{
		get
		{
			return keyType;
		}
	}

	/// <summary>
	/// position
	/// </summary>
	public PlayerPosition Position 
	{ 
		get 
		{
			return position;
		}
	}

	/// <summary>
	/// isChecked
	/// </summary>
	public bool IsChecked
	{
		get
		{
			return isChecked;
		}
	}

	/// <summary>
	/// PositionType
	/// </summary>
	public PositionType GetPositionType
	{
		get
		{
			// The pitchers' positions count as Pitcher, and every other value counts as Batter.
			if (Manage.Utility.IsPitcherPosition(Position))
			{
				return PositionType.Pitcher;
			}
			else
			{
				return PositionType.Batter;
			}
		}
	}

	/// <summary>
	/// apply to item in list.
	/// </summary>
	/// <param name="isChecked"></param>
	public void Apply(bool isChecked)
	{
		// The label is set before the check state. Key type and position come from the inspector.
		ApplyString();
		Check(isChecked);
		Refresh();
	}

	/// <summary>
	/// ApplyString
	/// </summary>
	private void ApplyString()
	{
		int id = 0;
		// Only the Position key reads the position field. The other keys have a fixed label.
		if (keyType == SearchKeyType.Position)
		{
			switch (position)
			{
				case PlayerPosition.DH:
					id = 900054;
					break;
				case PlayerPosition.P:
					id = 900034;
					break;
				case PlayerPosition.C:
					id = 900055;
					break;
				case PlayerPosition.FB:
					id = 900056;
					break;
				case PlayerPosition.SB:
					id = 900057;
					break;
				case PlayerPosition.TB:
					id = 900058;
					break;
				case PlayerPosition.SS:
					id = 900059;
					break;
				case PlayerPosition.LF:
					id = 900060;
					break;
				case PlayerPosition.CF:
					id = 900061;
					break;
				case PlayerPosition.RF:
					id = 900062;
					break;
				case PlayerPosition.SP:
					id = 900035;
					break;
				case PlayerPosition.RP:
					id = 900036;
					break;
				case PlayerPosition.CP:
					id = 900037;
					break;
			}
		}
		else if (keyType == SearchKeyType.Pitcher)
		{
			id = 930935;
		}
		else if (keyType == SearchKeyType.Batter)
		{
			id = 930936;
		}
		else if (keyType == SearchKeyType.All)
		{
			id = 930934;
		}

		// Id stays 0 for a position outside the switch, and the title then keeps its current text.
		if (id != 0)
		{
			UIUtil.SetText(text_Title, Manage.Utility.GetString(id));
		}
	}

	/// <summary>
	/// refresh
	/// </summary>
	public void Refresh()
	{
		UIUtil.SetActive(checkedUIGroup, isChecked);
	}

	/// <summary>
	/// Check
	/// </summary>
	/// <param name="check"></param>
	public void Check(bool check)
	{
		// Every change of isChecked in this class goes through here and refreshes at once, so the
		// checked group follows the state.
		isChecked = check;
		Refresh();
	}

	/// <summary>
	/// onclick event function
	/// check
	/// </summary>
	public void OnClickCheck()
	{
		// Toggled before onCheck runs, so the handler reads the new IsChecked.
		Check(!isChecked);
		if (onCheck != null)
		{
			onCheck(this);
		}
	}
}
