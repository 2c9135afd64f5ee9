/*
 * Reads protected values.
 */
using UnityEngine;

/// <summary>
/// Reached as Singleton&lt;ProtectionUtils&gt;.Instance, created on first use if absent.
/// </summary>
public class ProtectionUtils : Singleton<ProtectionUtils>
{
	public int fromProInt(ProInt value)
	{
		return value.getValue();
	}
}
