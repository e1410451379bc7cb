/*
 * MonoBehaviour whose Unity Start and Update callbacks contain no code.
 */
using UnityEngine;

public class LeagueConfig : MonoBehaviour
{
    #region [mono functions]
    void Start()
    {
    }
    void Update()
    {
    }
    #endregion
}
