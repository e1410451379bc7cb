/*
 * Page of the loading-screen loop scroll that loads one tutorial sprite, chosen by its index.
 */
using UnityEngine;
using UnityEngine.UI;

using Card;
using Manage;
using Unit;

public class GameLoadingPageItem : UnitLoopScrollItem
{
    [SerializeField] Image imgTutorial;  // 튜토리얼 이미지

    public override void Apply(int index)
    {
        // Numbers start at 3 and are zero-padded to three digits: index 0 loads LOADING_IMG_003
        // and index 5 loads LOADING_IMG_008.
        var imgIndex = string.Format("LOADING_IMG_{0:D3}", 3 + index); // 003번부터 로딩 이미지

        imgTutorial.sprite = Singleton<AssetManager>.Inst.LoadAssetRes<UnityEngine.Sprite>(RESOURCE_TYPE.Texture, "GameTutorial", imgIndex);
    }
}
