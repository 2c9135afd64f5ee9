/*
 * Exposes PlayerPrefsArray under a shorter type name, adding no members.
 */
using UnityEngine;

public class PPA: PlayerPrefsArray
{
}
