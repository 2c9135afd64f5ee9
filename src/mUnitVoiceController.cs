/*
 * Plays a unit's voice lines for spawning, dying and jumping at a fixed volume of 0.15, only on
 * the owning side.
 */
using UnityEngine;

public class mUnitVoiceController : mNetworkBehaviour, Dieable, Jumpable
{
    private const float VOLUME = 0.15f;

    [SerializeField]
    private UnitVoiceType type;

    private void Start()
    {
        // Plays the resurrection line when the unit starts.
        if (hasAuthority())
            Singleton<mSfxManager>.Instance.playClip(Singleton<VoiceClip>.Instance.getVoiceClip(type, UnitVoiceStage.RESSURECTION), VOLUME);
    }

    public void onDie()
    {
        if (hasAuthority())
            Singleton<mSfxManager>.Instance.playClip(Singleton<VoiceClip>.Instance.getVoiceClip(type, UnitVoiceStage.DEATH), VOLUME);
    }

    /// <summary>
    /// Has nothing to play at the final stage of death.
    /// </summary>
    public void onDieFinal()
    {

    }

    public void jumpUp(bool on)
    {
        // Only the start of a jump plays a line. The end of a jump is silent.
        if (on && hasAuthority())
        {
            Singleton<mSfxManager>.Instance.playClip(Singleton<VoiceClip>.Instance.getVoiceClip(type, UnitVoiceStage.JUMP), VOLUME);
        }
    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
    {
        throw new System.NotImplementedException();
    }
}
