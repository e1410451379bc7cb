/*
 * A UIBase panel whose Apply method has an empty body, so calling it changes nothing.
 */
using UnityEngine;

public class MyClubSeasonMatchStartAllstarUI : UIBase
{
    public void Apply()
    {
    }
}
