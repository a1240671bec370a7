/// <summary>
/// Holds a level number and a difficulty, and steps the level up or down within Constant.MIN_LEVEL
/// and Constant.MAX_LEVEL. At either end it leaves the level unchanged.
/// </summary>
public class LevelInfo {
	/// <summary>
	/// レベル
	/// </summary>
	public int level;
	/// <summary>
	/// 難易度
	/// </summary>
	public Difficulty difficulty;

	public LevelInfo(int level, Difficulty difficulty) {
		this.level = level;
		this.difficulty = difficulty;
	}

	public bool HasPrev() {
		return level > Constant.MIN_LEVEL;
	}

	/// <summary>
	/// The comparison is strict, so a level equal to Constant.MAX_LEVEL has no next level.
	/// </summary>
	public bool HasNext() {
		return level < Constant.MAX_LEVEL;
	}

	public void Increment() {
		if (!HasNext()) {
			return;
		}

		if (level >= Constant.MAX_LEVEL) {
			level = Constant.MIN_LEVEL;
			difficulty += 1;
		} else {
			level += 1;
		}
	}

	public void Decrement() {
		if (!HasPrev()) {
			return;
		}

		if (level <= Constant.MIN_LEVEL) {
			level = Constant.MAX_LEVEL;
			difficulty -= 1;
		} else {
			level -= 1;
		}
	}
}
