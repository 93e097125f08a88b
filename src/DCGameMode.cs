/// <summary>
/// Three modes whose names and numbers, 0 to 2, match DCItemType's first three.
/// </summary>
public enum DCGameMode
{
	Bobsleigh = 0,
	Luge = 1,
	Skeleton = 2
}
