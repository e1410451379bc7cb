using UnityEngine;

namespace Unit
{

    public class UnitLoopScrollItem : UIBase
    {
        /// <summary>
        /// 해당 아이템의 현재 스크롤 인덱스
        /// </summary>
        public int scrollIndex { get; private set; }

        /// <summary>
        /// 해당 아이템의 스크롤 인덱스를 적용한다.
        /// </summary>
        public virtual void Apply(int index)
        {
            // Overrides should call this base, since scrollIndex can only be set here.
            scrollIndex = index;
        }
    }
}
