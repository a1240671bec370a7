/// <summary>
/// Stage difficulty. The value goes into the level id's thousands (Constant.GetLevelId).
/// </summary>
public enum Difficulty
{
	Normal,
	Hard,
	Expert,
}
