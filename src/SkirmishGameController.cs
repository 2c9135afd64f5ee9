/*
 * Abstract controller base that adds no members to mGameController.
 */
using UnityEngine;

public abstract class SkirmishGameController : mGameController
{
}
