/*
 * Holds no logic; Main has an empty body, so the component does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class InfoScript : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
