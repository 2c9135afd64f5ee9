/*
 * Serializable pair of a nickname and a Hero, fixed at construction and exposed through getters.
 */
using UnityEngine.Networking;
using System;
using UnityEngine;

[System.Serializable]
public class mPlayer
{
	private string nickname;
	private Hero hero;

	public mPlayer(string nickname, Hero hero)
	{
		this.nickname = nickname;
		this.hero = hero;
	}

	public string getNickname ()
	{
		return this.nickname;
	}

	public Hero getHero()
	{
		return this.hero;
	}
}
