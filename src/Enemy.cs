using UnityEngine;
using System.Numerics;

/// <summary>
/// The boss. Its HP bar starts from the saved HP, and tekiRestHp follows the bar as it is hit.
/// </summary>
public class Enemy : MonoBehaviour {
	//HPの桁
	public BigInteger _ketaNum;
	//HPバー
	public EnergyBar bar;

	void Start () {
		_ketaNum = Database.tekiHpKetaNum;
		bar.valueMax = Database.tekiMaxHp;
		bar.valueCurrent = int.Parse (Database.tekiRestHp.ToString ());
	}

	void Update () {
		Database.tekiRestHp = bar.valueCurrent;
	}
}
