// Stand-in for the 2DxFX shader effects and EnergyBar Toolkit's bar: a renderer's parts, kept as
// the values the scripts set.
using System;
using UnityEngine;

public class _2dxFX_Ice : MonoBehaviour
{
}

public class _2dxFX_Hologram : MonoBehaviour
{
	public float _Alpha = 1;
}

/// <summary>The enemy's HP bar: valueCurrent stays within valueMin..valueMax.</summary>
public class EnergyBar : MonoBehaviour
{
	public int valueMin, valueMax = 100;
	int current = 100;

	public int valueCurrent
	{
		get { return current; }
		set { current = Math.Clamp(value, valueMin, valueMax); }
	}
}
