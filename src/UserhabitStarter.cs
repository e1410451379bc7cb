/*
 * On Start, starts the Userhabit SDK, then applies the inspector debug flag.
 */
using UnityEngine;
using UserhabitUnity;

public class UserhabitStarter : MonoBehaviour
{
    public bool isDebugMode;

    void Start()
    {
        Userhabit.Start();
        Userhabit.SetDebug(isDebugMode);
    }
}
