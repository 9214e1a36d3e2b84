/// <summary>
/// Groups the game's shared enums: requirement and reward kinds, exchange kinds, directions, music
/// types and sound types. AudioManager switches on MusicTypes and AudioTypes, so a new value needs
/// a case there to be heard.
/// </summary>
public class BardEnums
{
	public enum Requirements
	{
		Fame ,
		Happiness ,
		Energy ,
		PersonalHappiness ,		
		FlagCount ,
		Audio ,
		None
	}
	
	public enum Rewards
	{
		Fame ,
		Happiness ,
		Energy ,
		PersonalHappiness,		
		FlagCount ,
		None
	}

	public enum Exchanges
	{
		Dialog ,
		ForcedToPlay ,
		SceneEvent
	}
	
	public enum Directions
	{
		North ,
		East ,
		South ,
		West ,
		None
	}

	public enum MusicTypes
	{
		Menu ,
		SadCity ,
		HappyCity ,
		Room ,
		NightHappy ,
		NightSad
	}

	public enum AudioTypes
	{
		Pressed ,
		Typing ,
		Pop ,
		Trap ,
		Serenade ,
		Chiptune ,
		Rap ,
		Classical ,
		Latin ,
		Toast ,
		Reward ,
		Teleport
	}
}
