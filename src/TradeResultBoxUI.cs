/// <summary>The box that shows a card trade's result.</summary>
public class TradeResultBoxUI : UIBase
{
	public static void Close()
	{
		MainUI.InactiveUI<TradeResultBoxUI>(UI.TradeResultBoxUI);
	}
}
