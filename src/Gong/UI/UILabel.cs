using UnityEngine.UI;

namespace Gong.UI
{
    /// <summary>상태별 색(ColorUnit)과 글자 효과 ID를 갖는 Text</summary>
    public class UILabel : Text
    {
        /// <summary>글자 효과 테이블 ID (외곽선/그라데이션). 0이면 효과 없음.</summary>
        public int textOptionTID { get; private set; }

        public void SetTextOption(int tid) { textOptionTID = tid; }

        public void SetUIText(string str) { UIUtil.SetText(this, str); }

        public void SetUIText(int stringID) { UIUtil.SetText(this, stringID); }

        public void SetColorOption(ColorUnit.State state) { ColorUnit.SetColor(this, state); }

        public void SetColorUnit(ColorUnit.State state) { ColorUnit.SetColor(this, state); }
    }
}
