public class HeroHeadController : HeroBodyItemController
{
}
