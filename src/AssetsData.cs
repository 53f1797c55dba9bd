/// <summary>
/// Three plain data holders: AssetsData for an item's id, name, price text, stats and abilities,
/// SetWorldResponse for a flag, points and index, and DinoAbility for a type-value pair.
/// </summary>
public class AssetsData {
 
	public int id;
	public string name;
	public string price;
	public DinoAbility[] abilities;
	public bool isUnlocked;
	public int accesoryID;
	public DinoAbility accesoryAbility;
	public int Speed;
	public int Acceleration;
	public int Agility;
	public int Jump;
	public int Roar;
	public int Armour;
	
	public AssetsData ()
	{
		// There are exactly three ability slots, each pre-filled, so code indexing abilities[0] to
		// [2] finds objects rather than nulls.
		abilities = new DinoAbility[3];
		abilities[0] = new DinoAbility();
		abilities[1] = new DinoAbility();
		abilities[2] = new DinoAbility();
		
		accesoryID = -1;
		accesoryAbility = new DinoAbility()	;
	}
}

public class SetWorldResponse
{
	public bool progressStatus;
	public int TreasurePoints;
	public int LeaderBoardIndex;
	public SetWorldResponse ()
	{
		progressStatus = false;
		TreasurePoints = 0;
		LeaderBoardIndex = -1;
	}
}

public class DinoAbility
{
	public string type;
	public int value;

	public DinoAbility ()
	{
		type = string.Empty;
		value = 0;
	}
}
