using System;
using System.Collections;

/// <summary>
/// 에셋 다운로드 단계 처리
/// </summary>
public interface IAssetDownProtocol
{
    /// <summary>
    /// Takes the patch state to work on; Next and DownloadAsset drive the rest of the step.
    /// </summary>
    void Execute(PatchState state);
    void Next();
    IEnumerator DownloadAsset();

    /// <summary>
    /// Progress callback with two integers, a string and a float; both callbacks are settable
    /// properties and may be left null.
    /// </summary>
    Action<int, int, string, float> onDownLoading { get; set; }
    Action<float> onCachedAssetLoading { get; set; }
}
