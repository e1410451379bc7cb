/*
 * Makes the MaskableGraphic on this object pulse its alpha every frame, rising and falling between
 * 0.3 and 1.0.
 */
using UnityEngine;
using UnityEngine.UI;

public class TweenAlpha : UIBase
{
    //----- field -----
    private float alpha = 0.3f;
    public float minAlpha = 0.3f;
    public float maxAlpha = 1.0f;
    public float tweenMulti = 0.5f;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The graphic is looked up every frame, and without one the alpha does not advance.
        var tween = gameObject.GetComponent<MaskableGraphic>();
        if (tween == null)
        {
            return;
        }

        //  DeltaTimeは、1.0fを60フレーム前後で足している。
        alpha += tweenMulti * Time.deltaTime;
        //  imageのalphaが1.0fを超えたら、
        if (alpha > 1.0f)
        {
            //  alphaを最大値の1.0fでクランプ。

            alpha = 1.0f;
            // Reverses direction at the top. The rate is reset to 0.5 in magnitude whatever
            // tweenMulti started as, so each 0.3 to 1.0 sweep then takes 1.4 seconds.
            tweenMulti = -0.5f;
        }
        //  alphaが最小値の0.3f未満だったら
        else if (alpha < 0.3f)
        {
            //  alphaを最小値の0.3fでクランプ
            alpha = 0.3f;
            tweenMulti = 0.5f;

        }

        //算出した値をimageに代入
        var color = tween.color;
        // Only alpha is replaced; the RGB values are kept.
        color.a = alpha;
        tween.color = color;


    }
}
