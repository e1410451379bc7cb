namespace Manage.Localize
{
    /// <summary>숫자를 화면에 보일 형태로 바꾸는 확장 함수</summary>
    public static class NumberExtensions
    {
        /// <summary>천 단위 구분 기호를 넣은 숫자 (Manage.Utility.GetNumberString)</summary>
        public static string GetNumberString(this long number)
        {
            return Utility.GetNumberString(number);
        }

        public static string GetNumberString(this int number)
        {
            return Utility.GetNumberString(number);
        }

        public static int RoundToInt(this float value)
        {
            return UnityEngine.Mathf.RoundToInt(value);
        }
    }
}
