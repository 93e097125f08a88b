/// <summary>
/// Six item kinds, numbered 0 to 5; the first three share DCGameMode's names and numbers.
/// </summary>
public enum DCItemType
{
	Bobsleigh = 0,
	Luge = 1,
	Skeleton = 2,
	Player = 3,
	Uniform = 4,
	Helmet = 5
}
