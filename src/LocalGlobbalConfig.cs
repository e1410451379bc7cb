/// <summary>
/// Signature for a handler that takes uniqueKey and key strings and returns a string.
/// </summary>
public delegate string GenerateKeyHandler(string uniqueKey, string key);
