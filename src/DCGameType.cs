/// <summary>
/// The tab index of GameTypeSelectUI is cast straight to this, so Single, VS and ChampionCup are 0, 1 and 2.
/// </summary>
public enum DCGameType
{
	Single = 0,
	VS = 1,
	ChampionCup = 2,
	Story = 3
}
