#if UNITY_EDITOR
#elif UNITY_IOS
using UnityEngine;
using UnityEngine.UI;

namespace UserhabitUnity
{
    public class UHIphoneConnector : MonoBehaviour
    {
        private static UHIphoneConnector instance;

        public static UHIphoneConnector Get
        {
            get
            {
                return instance;
            }
            set
            {
                instance = value;
            }
        }
    }
}
#endif
