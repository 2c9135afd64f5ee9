/*
 * This is a concrete subclass that adds no members, so the abstract cloning manager can be
 * attached as a component.
 */
using UnityEngine;

public class mCoopCloningManager : mCloningManager
{
}
