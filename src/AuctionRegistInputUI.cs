/*
 * A price entry box paired with a label showing the current price. Typed text is checked and
 * reformatted on every change. On submit, the text becomes the current price, the box is cleared
 * and the number goes to onSelectPrice. isMoneyText picks between plain ToString and
 * Manage.Utility.GetNumberString for both displays; Apply sets it before anything is shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AuctionRegistInputUI : UIBase
{
    [SerializeField]
    private InputField inputPrice = null;

    [SerializeField]
    private Text currentPrice = null;

    /// <summary>
    /// Receives the parsed price after a valid, non-empty submit; it is not called for empty or
    /// rejected input.
    /// </summary>
    public Action<long> onSelectPrice = null;

    private bool isMoneyText = true;


    public override void Init()
    {
        base.Init();
        if (null != inputPrice)
        {
            // Listeners are removed before being added, so calling Init more than once does not
            // make each edit run the handlers twice.
            inputPrice.onValueChanged.RemoveAllListeners();
            inputPrice.onValueChanged.AddListener(OnChangedInput);

            inputPrice.onEndEdit.RemoveAllListeners();
            inputPrice.onEndEdit.AddListener(OnSubmitInput);
        }
    }

    public void Apply(long initPrice, bool isMoneyText = true)
    {
        // The format flag has to be stored before Reset, because Reset formats the current price
        // with it.
        this.isMoneyText = isMoneyText;
        Reset(initPrice);
    }

    ///	<summary>
    /// 값 갱신
    /// <summary>
    public void Refresh(long curPrice, string inputPrice)
    {
        // Unlike Reset, this writes the given input string as-is, with no digit check or
        // formatting.
        SetCurPirce(curPrice);
        SetInputPrice(inputPrice);
    }

    ///	<summary>
    /// 값 초기화
    /// <summary>
    public void Reset(long price)
    {
        SetCurPirce(price);
        // Passing null clears the input box, so after a reset only the current price is shown.
        SetInputPrice(null);
    }

    ///	<summary>
    /// 입력 가격 설정
    /// <summary>
    private void SetInputPrice(string price)
    {
        UIUtil.SetText(inputPrice, price);
    }

    ///	<summary>
    /// 현재 가격 설정
    /// <summary>
    private void SetCurPirce(long price)
    {
        UIUtil.SetText(currentPrice, !isMoneyText ? price.ToString() : Manage.Utility.GetNumberString(price));
    }


    /// <summary>
    /// 입력 변경
    /// <summary>
    private void OnChangedInput(string inputText)
    {
        if (false == string.IsNullOrEmpty(inputText))
        {
            // Commas are stripped first, so comma-grouped text still passes the digits-only check.
            // Example: "12,345" becomes "12345".
            inputText = inputText.Replace(",", string.Empty);

            if (false == CheckNumberString(inputText))
            {
                MessageBoxUI.Open(MsgType.Ok, 930513);
                // On a bad character, a message is shown and only the last character is dropped,
                // which covers the usual case of one bad key typed at the end. Example: "123a"
                // becomes "123".
                inputText = inputText.Remove(inputText.Length - 1);
                UIUtil.SetText(inputPrice, inputText);
                return;
            }

            long price = long.Parse(inputText);
            // The text is parsed and written back in the current display format.
            SetInputPrice(!isMoneyText ? price.ToString() : Manage.Utility.GetNumberString(price));
        }
        else
        {
            SetInputPrice(inputText);
        }
    }

    /// <summary>
    /// 입력
    /// <summary>
    private void OnSubmitInput(string inputText)
    {
        if (false == string.IsNullOrEmpty(inputText))
        {
            // Uses the same cleanup and rejection as OnChangedInput, but a valid value is
            // committed instead of just reformatted.
            inputText = inputText.Replace(",", string.Empty);
            if (false == CheckNumberString(inputText))
            {
                MessageBoxUI.Open(MsgType.Ok, 930513);
                inputText = inputText.Remove(inputText.Length - 1);
                SetInputPrice(inputText);
                return;
            }

            long price = long.Parse(inputText);
            // Reset shows the submitted price as the current price and clears the box, so the
            // callback below sees the input already cleared.
            Reset(price);

            if (null != onSelectPrice)
                onSelectPrice(price);
        }
        else
        {
            SetInputPrice(inputText);
        }
    }

    /// <summary>
    /// 순수 숫자인지 판단
    /// <summary>
    private bool CheckNumberString(string text)
    {
        char[] cTexts = text.ToCharArray();
        for (int i = 0; i < cTexts.Length; i++)
        {
            // Only the ASCII digits '0' to '9' pass, so signs, spaces and decimal points are
            // rejected. An empty string passes because the loop never runs, but both callers skip
            // empty text before calling this.
            if (cTexts[i] < '0' || '9' < cTexts[i])
                return false;
        }
        return true;
    }
}
