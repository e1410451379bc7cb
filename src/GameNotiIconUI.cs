/*
 * Shows a badge when any of its notification types has a visible notification. It registers with
 * GameNotiIconUIManager on Start to get a pooled icon and be refreshed along with the others, and
 * unregisters on destroy.
 */
using UnityEngine;

public class GameNotiIconUI : MonoBehaviour
{
    // == 인스펙터 ==
    [SerializeField]    GameNotiType[]      notiTypes;

    // == 변수 ==
    public GameObject       iconRC          { get; set; }

    void Start()
    {
        if (Singleton<GameNotiIconUIManager>.Inst != null)
        {
            Singleton<GameNotiIconUIManager>.Inst.AddNotiIcon(this);
        }

        Refresh();
    }

    void OnDestroy()
    {
        if (Singleton<GameNotiIconUIManager>.Inst != null)
        {
            Singleton<GameNotiIconUIManager>.Inst.DelNotiIcon(this);
        }
    }

    public void Refresh()
    {
        // 기본은 끈다.
        UIUtil.SetActive(gameObject, false);

        if (Singleton<GameNotiManager>.Inst != null)
        {
            // The object ends active only if some type has a shown notification: a hidden one
            // switches it off and the loop goes on, and the first shown one stops the loop.
            for (int i = 0; i < notiTypes.Length; i++)
            {
                GameNotification notiInfo = Singleton<GameNotiManager>.Inst.FindNotiIcon(notiTypes[i]);

                if (notiInfo != null)
                {
                    UIUtil.SetActive(gameObject, notiInfo.isShow);

                    if (notiInfo.isShow)
                    {
                        break;
                    }
                }
            }
        }
    }
}
