/*
 * Builds player card UI objects and looks up display data for player cards. Each Create method
 * clones a prefab held by AppResc, sets its scale to one, and hands the card either a card TID or
 * an existing PlayerBase through SetPlayer. The Detail variants also place the card at the world
 * origin, and they log and return null when cloning yields nothing. The remaining methods read
 * table rows or go through AssetManager to get a player photo with a fallback image, the card icon
 * atlas, grade names and icons, and a localized hand label.
 */
using UnityEngine;
using UnityEngine.U2D;

namespace Card
{    
    /// <summary>
    /// Every member is static, so callers use the type name directly and never need the singleton
    /// instance.
    /// </summary>
    public class Utility : Singleton<Utility>
    {
        public static PlayerCard_Mini CreatePlayerCard_Mini(int cardTID)
        {
            // Setting the local scale to one gives every clone a unit scale, whatever scale the
            // prefab itself carries.
            PlayerCard_Mini playerCard_Mini = Object.Instantiate<PlayerCard_Mini>(AppResc.playerCard_Mini);
            playerCard_Mini.transform.localScale = Vector3.one;
            playerCard_Mini.SetPlayer(cardTID);

            return playerCard_Mini;
        }
        /// <summary>
        /// Same steps as the TID overload, but SetPlayer receives an already built PlayerBase
        /// instead of a table ID.
        /// </summary>
        public static PlayerCard_Mini CreatePlayerCard_Mini(PlayerBase playerBase)
        {
            PlayerCard_Mini playerCard_Mini = Object.Instantiate<PlayerCard_Mini>(AppResc.playerCard_Mini);
            playerCard_Mini.transform.localScale = Vector3.one;
            playerCard_Mini.SetPlayer(playerBase);

            return playerCard_Mini;
        }

        public static PlayerCard_Normal CreatePlayerCard_Normal(int cardTID)
        {
            // Normal cards are cloned from the playerCard_Small prefab.
            PlayerCard_Normal playerCard_Normal = Object.Instantiate<PlayerCard_Normal>(AppResc.playerCard_Small);
            playerCard_Normal.transform.localScale = Vector3.one;
            playerCard_Normal.SetPlayer(cardTID);

            return playerCard_Normal;
        }
        public static PlayerCard_Normal CreatePlayerCard_Normal(PlayerBase playerBase)
        {
            PlayerCard_Normal playerCard_Normal = Object.Instantiate<PlayerCard_Normal>(AppResc.playerCard_Small);
            playerCard_Normal.transform.localScale = Vector3.one;
            // Unlike the TID overload, this one also rewrites the anchored position from its own x
            // and y with a zero z before the player is set.
            playerCard_Normal.rectTransform.anchoredPosition = new Vector3(playerCard_Normal.rectTransform.anchoredPosition.x, playerCard_Normal.rectTransform.anchoredPosition.y, 0.0f);

            playerCard_Normal.SetPlayer(playerBase);

            return playerCard_Normal;
        }

        public static PlayerCard_Large CreatePlayerCard_Detail(int cardTID)
        {
            PlayerCard_Large playerCard_Large = Object.Instantiate<PlayerCard_Large>(AppResc.playerCard_Large);
            // A null clone is logged with the card TID and returned as null, so callers of either
            // Detail overload must check the result.
            if (playerCard_Large == null)
            {
                Debug.LogErrorFormat("Failed CreatePlayerCard_Detail!! CardTID ({0})", cardTID);
                return null;
            }

            playerCard_Large.transform.localScale = Vector3.one;
            // Detail cards are also moved to world position zero, a step the Mini and Normal
            // creators leave out.
            playerCard_Large.transform.position = Vector3.zero;
            playerCard_Large.SetPlayer(cardTID);
            
            return playerCard_Large;
        }
        public static PlayerCard_Large CreatePlayerCard_Detail(PlayerBase playerBase)
        {
            PlayerCard_Large playerCard_Large = Object.Instantiate<PlayerCard_Large>(AppResc.playerCard_Large);
            if (playerCard_Large == null)
            {
                // The log message reads the TID from the passed PlayerBase.
                Debug.LogErrorFormat("Failed CreatePlayerCard_Detail!! CardTID ({0})", playerBase.cardTID);
                return null;
            }

            playerCard_Large.transform.localScale = Vector3.one;
            playerCard_Large.transform.position = Vector3.zero;
            playerCard_Large.SetPlayer(playerBase);
            
            return playerCard_Large;
        }

        /// <summary>
        /// Tries the photo named in the player's table row first, loaded from that row's photoPath
        /// folder. If the row is missing, has an empty photo name, or the load returns null, it
        /// falls back to a shared image from the Common folder picked by role and handedness. The
        /// result can still be null if that fallback load also returns nothing.
        /// </summary>
        public static Texture2D GetPlayerPhoto(PlayerBase pb, bool isSmall)
        {
            string photoPath = string.Empty;
            Texture2D result = null;

            // PlayerTBL is keyed by the card TID of the PlayerBase, not by its UID.
            PlayerData pd = PlayerTBL.GetData(pb.cardTID);
            if (pd != null &&
                !string.IsNullOrEmpty(pd.photo))
            {
                result = Singleton<AssetManager>.Inst.LoadAssetRes<Texture2D>(RESOURCE_TYPE.PlayerPhoto, pd.photoPath, pd.photo);
            }

            if (null == result)
            {
                // Pitchers pick the fallback by throwing hand and everyone else by hitting hand,
                // with one asset name per side in each case.
                if (pb.IsPitcher())
                {
                    photoPath = (!pb.isLeftThrowHand) ? "170124_PLAYER_004" : "170124_PLAYER_002";
                }
                else
                {
                    photoPath = (!pb.isLeftHit) ? "170124_PLAYER_001" : "170124_PLAYER_003";
                }

                if (null == result)
                {
                    result = Singleton<AssetManager>.Inst.LoadAssetRes<Texture2D>(RESOURCE_TYPE.PlayerPhoto, "Common", photoPath);
                }
            }

            return result;
        }

        public static SpriteAtlas GetCardIconAltas()
        {
            return Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "PlayerCardIcon");
        }

        /// <summary>
        /// Both grade lookups return the placeholder "-" instead of null for a kind TID with no
        /// row, so the text can be shown as is. The icon name and the grade name come from two
        /// different tables keyed by the same kind TID.
        /// </summary>
        public static string GetCardGradeIconName(int cardKindTID)
        {
            PlayerCardResouceData data = PlayerCardResouceTBL.GetData(cardKindTID);
            if (data == null)
            {
                return "-";
            }

            return data.cardKindIcon;
        }

        public static string GetCardGradeName(int cardKindTID)
        {
            PlayerDefineKindData data = PlayerDefineKindTBL.GetData(cardKindTID);
            if (data == null)
            {
                return "-";
            }

            return data.name;
        }

        /// <summary>
        /// Pitchers are mapped by pitcherHand: the three R deliveries share one string and the
        /// three L deliveries share another. Batters are mapped by batterHand. The leading R or L
        /// does not matter; the trailing RH, LH or BH decides. RH reuses the R pitcher string, LH
        /// reuses the L pitcher string, and BH has a string of its own.
        /// </summary>
        public static string GetHandName(PlayerBase playerBase)
        {
            if (playerBase.IsPitcher())
            {
                switch (playerBase.pitcherHand)
                {
                    case PlayerPitcherHand.R_Side:
                    case PlayerPitcherHand.R_Over:
                    case PlayerPitcherHand.R_Under:
                    return Manage.Utility.GetString(900095);

                    case PlayerPitcherHand.L_Side:
                    case PlayerPitcherHand.L_Over:
                    case PlayerPitcherHand.L_Under:
                    return Manage.Utility.GetString(900094);
                }
            }
            else
            {
                switch (playerBase.batterHand)
                {
                    case PlayerHand.RTRH:
                    case PlayerHand.LTRH:
                    return Manage.Utility.GetString(900095);

                    case PlayerHand.RTLH:
                    case PlayerHand.LTLH:
                    return Manage.Utility.GetString(900094);

                    case PlayerHand.RTBH:
                    case PlayerHand.LTBH:
                    return Manage.Utility.GetString(900096);
                }
            }

            // Reached when the hand value is not one of the cases above, so callers can receive
            // null.
            return null;
        }
    }
}
