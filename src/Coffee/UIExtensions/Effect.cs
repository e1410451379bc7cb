using UnityEngine;

namespace Coffee.UIExtensions
{
	/// <summary>
	/// UI effect mode.
	/// </summary>
	public enum EffectMode
	{
		None,
		Grayscale,
		Sepia,
		Nega,
		Pixel,
	}


	/// <summary>
	/// UI effect area.
	/// </summary>
	public enum EffectArea
	{
		RectTransform,
		Fit,
		Character,
	}

	/// <summary>
	/// UI blur mode.
	/// </summary>
	public enum BlurMode
	{
		None,
		FastBlur,
		MediumBlur,
		DetailBlur,
	}

	/// <summary>
	/// UI color mode.
	/// </summary>
	public enum ColorMode
	{
		Multiply,
		Fill,
		Add,
		Subtract,
	}

	// UI effect texture interface.
	public interface IParameterTexture
	{
        int parameterIndex { get; set; }
        ParameterTexture ptex { get; }  
	}
}
