/// <summary>
/// Soul star open sources: bag is 1, so sudoku is 2.
/// </summary>
public enum SoulStartOpenFrom
{
	bag = 1,
	sudoku
}
