/*
 * Names shared across the game: resource folders and the ids of the animations a unit records.
 */
public class Constants
{
	public class ResourceNames
	{
		public const string PREFABS = "prefabs/";
	}

	public class RecordableAnimationsName
	{
		public const short ON_GROUND = UnitBoolAnimationRecord.ONGROUND;
		public const short PROPULSION = UnitFloatAnimationRecord.PROPULSION;
	}
}
