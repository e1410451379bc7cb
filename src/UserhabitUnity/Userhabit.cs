using UnityEngine;
using System;
using UserhabitUnityPlugin;

namespace UserhabitUnity
{
    public class Userhabit
    {
        public static void Start()
        {
            if (UHMainManager.Get.isStarted)
                return;

            UHMainManager.Get.init();

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {

            }
        }

        public static void Quit()
        {
            UHMainManager.Get.Quit();
        }

        /** * @brief Usehabi Debug 모드 켜기/끄기 * @param flag true: 유저해빗 디버그 모드 활성화, false:  유저해빗 디버그 모드 종료 * @details UH_Message Class 호출을 통해 콘솔창에 출력여부를 정한다. */
        public static void SetDebug(Boolean flag)
        {
            UHLog.SetDebugMode(flag);
        }

        /** * @brief 유저 정보 (Optional) * @details 아이디, 성별, 나이, 유저 타입 등을 받아오는 함수이다. */
        public static void SetUserInfo(string userId, Int32 userType = 0, Int32 gender = 0, Int32 age = 0)
        {
            UHDataManager.Get.SetUserInfo(userId, userType, gender, age);
        }

        /** * @brief 전화번호 추출 설정 (Optional) * @param flag true : 전화번호 추출, false: 전화번호 추출 안함 * @details 사용자의 기기에서 전화번호를 추출할지를 설정한다. */
        public static void GetPhoneNumber(Boolean flag)
        {
            UHDataManager.Get.Use_TelephoneInfo = flag;
        }

        /** * @brief Screen 화면명 설정 * @param parent UIStackController 또는 Canvas 부모 객체 * @details  * UIStackController를 이용한 방식일 경우 : parent에 UIStackController가 붙은 게임 오브젝트를 넣어준다. * Canvas를 이용한 방식일 경우 : parent에 Canvas가 붙은 게임 오브젝트를 넣어준다. */
        public static void SetScreen(GameObject parent, String screenName)
        {
            UHScreenManager screenManager = null;
            if (UHDataManager.Get.configSO.ui_type == UIType.UnitySet)
            {
#if UNITY_5_3_0 || UNITY_5_3_1 || UNITY_5_3_2 || UNITY_5_3_3 || UNITY_5_3_4 || UNITY_5_3_5 || UNITY_5_3_6 || UNITY_5_3_7 || UNITY_5_3_8 || UNITY_5_3_9
                screenManager = parent.GetComponent<UIStackController>().GetCurScreen().GetComponent<UHScreenManager>();
#endif
            }
            else if (UHDataManager.Get.configSO.ui_type == UIType.Canvas)
            {
                screenManager = parent.GetComponent<UHCanvasEnableChecker>().GetScreenManager();
            }
            UHMainManager.Get.SetScreen(screenManager, screenName);
        }

        /** * @brief Element ID 와 텍스트 설정 (Optional) * @details Element에 들어갈 id, text 지정하여 HashMap상에 저장한다. */
        public static void SetContent(String actionName, String content)
        {
            UHDataManager.Get.SetContent(actionName, content);
        }
    }
}
