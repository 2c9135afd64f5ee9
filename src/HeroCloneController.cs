/// <summary>
/// Clone-controller subtype that adds nothing of its own to CloneController.
/// </summary>
public class HeroCloneController : CloneController
{
    
}
