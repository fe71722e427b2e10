/*
 * Working replacements for small engine assets: EMOpenCloseMotion (a panel's open and close motion)
 * and JSONObject (over System.Text.Json). MyBox and EnhancedUI.EnhancedScroller are only named by
 * the scripts, so their namespaces are declared and nothing more.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

/// <summary>Open shows the panel and Close hides it; a closed panel stays active, so its scripts still run.</summary>
public class EMOpenCloseMotion : MonoBehaviour
{
	public bool isOpen;

	public void Open(bool playSound) => isOpen = true;
	public void Close() => isOpen = false;
}

public class JSONObject
{
	readonly JsonElement element;

	public JSONObject(string text) => element = JsonDocument.Parse(text).RootElement.Clone();
	JSONObject(JsonElement element) => this.element = element;

	/// <summary>The items of an array, or the values of an object.</summary>
	public List<JSONObject> list =>
		element.ValueKind == JsonValueKind.Array ? element.EnumerateArray().Select(e => new JSONObject(e)).ToList() :
		element.ValueKind == JsonValueKind.Object ? element.EnumerateObject().Select(p => new JSONObject(p.Value)).ToList() : null;

	public JSONObject this[string key] =>
		element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out JsonElement value) ? new JSONObject(value) : null;

	public string str => element.ValueKind == JsonValueKind.String ? element.GetString() : null;
}

namespace MyBox { static class Declared { } }
namespace EnhancedUI.EnhancedScroller { static class Declared { } }
