/*
 * Keeps every bullet copy it has made and reuses any copy that is inactive. A new copy of the
 * model is made, stored and passed to the optional callback only when every existing copy is
 * active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BulletPool<T> where T : BulletController {

	private T model;

	private System.Action<T> onInstantiateAction;

	public BulletPool(T model, System.Action<T> onInstantiateAction = null) {
		this.model = model;
		this.onInstantiateAction = onInstantiateAction;

		objects = new List<T>();
	}

	private List<T> objects;	

	public T getBullet() {
		foreach (T bullet in objects) {
			if (!bullet.gameObject.activeInHierarchy) {
				bullet.gameObject.SetActive(true);
				return bullet;
			}
		}

		// The list never shrinks: with three bullets still active, a fourth call makes a new copy.
		T instance = MonoBehaviour.Instantiate(model.gameObject).GetComponent<T>();
		objects.Add(instance);

		if (onInstantiateAction != null) {
			onInstantiateAction(instance);
		}

		return instance;
	}
}
