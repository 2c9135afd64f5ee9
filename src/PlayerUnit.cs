/*
 * An asset describing one buyable unit: ids, prices, card art, shop data and stats, plus the
 * prefabs it spawns. spawn places a copy of the unit prefab at a transform's position; spawnClone
 * places the clone prefab at a point.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Singleplayer/Units/Player unit")]
public class PlayerUnit : ScriptableObject {
	
	[SerializeField]
	private int unitId;
	
	[SerializeField]
	private int price;
	
	[SerializeField]
	private Sprite card;
	
	[SerializeField]
	private string unitName;
	
	[SerializeField]
	private GameObject unitPrefab;

	[SerializeField]
	private GameObject clonePrefab;

	[SerializeField]
	[Header("Shop:")]
	private string description;
	
	[SerializeField]
	private int shopPrice;
	
	[SerializeField]
	private GameObject uIPreview;
	
	[SerializeField]
	private int attack;
	
	[SerializeField]
	private int defense;
	
	[SerializeField]
	private int speed;

	/// <summary>
	/// Only the position is copied; the rotation stays that of the prefab.
	/// </summary>
	public virtual GameObject spawn(Transform spawnPlace) {
		GameObject unit = Instantiate(unitPrefab);
		unit.transform.position = spawnPlace.position;
		return unit;
	}

	public virtual GameObject spawnClone(Vector3 spawnPlace) {
        GameObject unit = Instantiate(clonePrefab);
		unit.transform.position = spawnPlace;
		return unit;
	}

	/// <summary>
	/// Reads as 0 while the tutorial level is loaded, whatever value is stored. The setter still
	/// writes the stored price.
	/// </summary>
	public int Price {
		get {
            return MainSceneManager.getCurrentBuildIndex() == Level.TUTORIAL ? 0 : price;
		}
		set {
			this.price = value;
		}
	}

	public int UnitId {
		get {
			return unitId;
		}
		set {
			unitId = value;
		}
	}

	public Sprite Card {
		get {
			return card;
		}
		set {
			card = value;
		}
	}

	public string UnitName {
		get {
			return unitName;
		}
		set {
			unitName = value;
		}
	}

	public int ShopPrice {
		get {
			return shopPrice;
		}
		set {
			shopPrice = value;
		}
	}

	public GameObject UIPreview {
		get {
			return uIPreview;
		}
		set {
			uIPreview = value;
		}
	}

	/// <summary>
	/// Description and the three stats have no setters, so their values come only from the asset.
	/// </summary>
	public string Description {
		get {
			return description;
		}
	}

	public int Attack {
		get {
			return attack;
		}
	}

	public int Defense {
		get {
			return defense;
		}
	}

	public int Speed {
		get {
			return speed;
		}
	}
}
