using System;

/// <summary>
/// Defender waves, one DifficultySetup per wave index (the spawner moves one index per tile).
/// Each wave has a lower and an upper band of the tile; the count grows with the index and is
/// capped so the enemy pools (20 per colour) never run dry.
/// </summary>
public static class LevelList {

	public static readonly DifficultySetup[] List = Build(1000);

	static DifficultySetup[] Build(int count)
	{
		DifficultySetup[] list = new DifficultySetup[count];
		for(int i = 0; i < count; i++)
		{
			int small = Math.Min(1 + i / 2, 6);
			int big = Math.Min(i / 3, 3);
			list[i] = new DifficultySetup();
			list[i].ID = i;
			list[i].Enemies = new Setup[] {
				new Setup(0.1f, 0.9f, 0.2f, 0.5f, (small + 1) / 2, big / 2),
				new Setup(0.1f, 0.9f, 0.55f, 0.85f, small / 2, big - big / 2)
			};
		}
		return list;
	}
}
