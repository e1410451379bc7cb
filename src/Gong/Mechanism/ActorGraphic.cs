/*
 * Drives how one player object looks. It keeps the biped and parts helpers plus the team,
 * handedness and role used to choose parts, and turns effect and error-mark objects on the player
 * object on or off. SetPlayerParts loads the biped once and hands the stored settings to
 * PlayerParts. Later calls such as SwitchPartsRole, ExceptActiveParts_Camera and SetInningShadow
 * pass the stored role and handedness along. SwitchPartsRole also changes the role that later
 * calls and ActivePowerEffect use.
 */
using UnityEngine;

namespace Gong.Mechanism
{
    public class ActorGraphic
    {
        int uniformTID;
        int cardTID;

        bool isHomeTeam;

        bool isLeftHand;

        E_PLAYER_POSITION playerRole;

        PlayerObject playerObject;
        PlayerBiped playerBiped;
        PlayerParts playerParts;



        /// <summary>
        /// PlayerParts is created here, so the methods that call it have an instance without
        /// SetPlayerParts having run first.
        /// </summary>
        public ActorGraphic(PlayerObject _pObj)
        {
            playerObject = _pObj;
            if (playerParts == null)
            {
                playerParts = new PlayerParts();
            }
        }

        /// <summary>
        /// Returns before changing any field when there is no player object or game object. bTool
        /// picks the viewer initializer instead of the normal one. Both get the same stored
        /// settings and the loaded biped.
        /// </summary>
        public void SetPlayerParts(int playerTID, int _cardTID, int _uniformTID, bool _isHomeTeam, bool _isLeftHand, E_PLAYER_POSITION _playerRole, bool bTool = false)
        {
            if (playerObject == null || null == playerObject.gameObject)
            {
                return;
            }
            LoadBiped();
            cardTID = _cardTID;
            uniformTID = _uniformTID;
            isHomeTeam = _isHomeTeam;
            isLeftHand = _isLeftHand;
            playerRole = _playerRole;

            if (false == bTool)
            {
                playerParts.Initialize(playerTID, cardTID, uniformTID, isHomeTeam, isLeftHand, playerRole,
                    playerObject, playerBiped);
            }
            else
            {
                playerParts.Initialize_Viewer(playerTID, cardTID, uniformTID, isHomeTeam, isLeftHand, playerRole,
                    playerObject, playerBiped);
            }
        }

        /// <summary>
        /// The biped is created and loaded only on the first call. Later calls keep the cached
        /// instance, so calling SetPlayerParts again does not reload it.
        /// </summary>
        private void LoadBiped()
        {
            if (playerObject == null || null == playerObject.gameObject)
            {
                return;
            }
            if (null == playerBiped)
            {
                playerBiped = new PlayerBiped();
                playerBiped.LoadBiped(playerObject.gameObject, true);
            }
        }

        /// <summary>
        /// Needs all three mark objects and does nothing if any is null. Each pitch type shows
        /// exactly one mark and hides the other two, Max hides all three, and any other value
        /// leaves them unchanged.
        /// </summary>
        public void ActiveErrorMark(CarelessPitchType type)
        {
            if (playerObject == null || null == playerObject.badPitchMark || null == playerObject.wildPitchMark || null == playerObject.hitPitchMark)
            {
                return;
            }
            switch (type)
            {
                case CarelessPitchType.CenterPitch:
                    playerObject.badPitchMark.SetActive(true);
                    playerObject.wildPitchMark.SetActive(false);
                    playerObject.hitPitchMark.SetActive(false);
                    break;
                case CarelessPitchType.HitByPitch:
                    playerObject.badPitchMark.SetActive(false);
                    playerObject.wildPitchMark.SetActive(false);
                    playerObject.hitPitchMark.SetActive(true);
                    break;
                case CarelessPitchType.WildPitch:
                    playerObject.badPitchMark.SetActive(false);
                    playerObject.wildPitchMark.SetActive(true);
                    playerObject.hitPitchMark.SetActive(false);
                    break;
                case CarelessPitchType.Max:
                    playerObject.badPitchMark.SetActive(false);
                    playerObject.wildPitchMark.SetActive(false);
                    playerObject.hitPitchMark.SetActive(false);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The effect used depends on the current playerRole, so call SwitchPartsRole first if the
        /// role has changed. Roles other than batter and pitcher do nothing.
        /// </summary>
        public void ActivePowerEffect(bool active)
        {
            switch(playerRole)
            {
                case E_PLAYER_POSITION.ePP_BATTER:
                    {
                        if(null != playerObject.effPowderB)
                        {
                            if(active)
                            {
                                // The batter effect is reparented to the shadow part for the
                                // batting hand only when it is being turned on and that part is
                                // found. Turning it off hides it where it is.
                                PartsInfo info = playerParts.FindParts(partsRole.batter, isLeftHand ? partsType.batterLeftHandShadow : partsType.batterRightHandShadow);
                                if(info != null)
                                {
                                    playerObject.effPowderB.transform.parent = info.parts.transform;
                                    Utility.SetLocalPositionClear(playerObject.effPowderB.transform);
                                }
                            }
                            playerObject.effPowderB.SetActive(active);
                        }
                        break;
                    }
                case E_PLAYER_POSITION.ePP_P:
                    {
                        if (null != playerObject.effPowderP)
                        {
                            // The pitcher effect is moved onto the throwing hand on every call,
                            // whether it is being turned on or off.
                            playerObject.effPowderP.transform.parent = playerObject.throwHand.transform;
                            Utility.SetLocalPositionClear(playerObject.effPowderP.transform);
                            playerObject.effPowderP.SetActive(active);
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        public void SwitchBatter2RunnerParts()
        {
            if (playerParts != null)
            {
                playerParts.SwitchBatter2Runner();
            }
        }

        public void SwitchPartsRole(E_PLAYER_POSITION role)
        {
            // The role is stored even when playerParts is null, so later calls still use the new
            // role.
            playerRole = role;
            if (playerParts != null)
            {
                playerParts.SwitchPartsRole(playerObject, playerRole, isLeftHand);
            }
        }

        public void ExceptActiveParts_Camera(bool active)
        {
            if (playerParts != null)
            {
                playerParts.ExceptActiveParts_Camera(playerObject, playerRole, isLeftHand, active);
            }
        }

        public void SetInningShadow()
        {
            if (playerParts != null)
            {
                playerParts.SetInningShadow(playerRole, isLeftHand);
            }
        }

        public void SetResourceCacheManager(ResourceCacheManager _resourceMgr)
        {
          // Passes the cache manager straight to PlayerParts.
          playerParts.SetResourceCacheManager(_resourceMgr);
        }

    }
}
