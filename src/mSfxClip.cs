/// <summary>
/// Lists the sound effects as fixed instances, each holding a resource path relative to the sfx
/// directory. Because the constructor is protected, new clips can be created only here or in a
/// subclass. mSfxManager.playClip resolves an instance to its full path through getFileName.
/// </summary>
public class mSfxClip
{
    private const string SFX_DIRECTORY = "audio/sfx/";

    public static readonly mSfxClip BUTTON_CLICK = new mSfxClip("ui/click");

    public static readonly mSfxClip CONNECTED = new mSfxClip("ui/connected");
    public static readonly mSfxClip DISCONNECTED = new mSfxClip("ui/disconnected");

    public static readonly mSfxClip COUNTDOWN = new mSfxClip("ui/countdown");
    public static readonly mSfxClip READY = new mSfxClip("ui/ready");
    public static readonly mSfxClip INVITATION = new mSfxClip("ui/invitation");
    public static readonly mSfxClip LEVEL_COMPLETED = new mSfxClip("levelcompleted");

    public static readonly mSfxClip QUEST_COMPLETED = new mSfxClip("ui/questcompleted");

    public static readonly mSfxClip COINS_DROP = new mSfxClip("coindrop");

    public static readonly mSfxClip ERROR = new mSfxClip("ui/error");

    public static readonly mSfxClip BEEP = new mSfxClip("beep");

    public static readonly mSfxClip SQUEEK = new mSfxClip("squeek");

    protected string filename;

    protected mSfxClip(string filename)
    {
        this.filename = filename;
    }

    public string getFileName()
    {
        // For example, "ui/click" becomes "audio/sfx/ui/click", the path given to Resources.Load.
        return SFX_DIRECTORY + filename;
    }
}
