namespace Assets.Scripts.com.game.module.Flower
{
	/// <summary>
	/// Byte-backed and starting at 1; eggs is 4.
	/// </summary>
	public enum FlowerType : byte
	{
		one = 1,
		two,
		three,
		eggs,
		// The same four by the flower they give (FlowerMode.FlowerDic).
		Rose = one,
		Carnation = two,
		Lily = three,
		Small_Daisy = eggs
	}
}
