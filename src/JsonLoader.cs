using LitJson;

/// <summary>
/// Reads settings objects from JSON text (public fields by name; fields the text leaves out keep
/// their defaults).
/// </summary>
public static class JsonLoader
{
	public static T Load<T>(string json)
	{
		return JsonMapper.ToObject<T>(json);
	}
}
