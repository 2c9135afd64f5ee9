/*
 * Exposes PlayerPrefsPlus under a shorter type name, adding no members of its own.
 */
using UnityEngine;

public class PPP : PlayerPrefsPlus {
}
