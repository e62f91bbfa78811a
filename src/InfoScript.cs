using System;
using UnityEngine;

/// <summary>
/// Component with no behaviour; Main is not a Unity message.
/// </summary>
[Serializable]
public class InfoScript : MonoBehaviour
{
	public InfoScript()
	{
	}

	public virtual void Main()
	{
	}
}
