/// <summary>
/// Implicit values 0 to 6, in the order declared.
/// </summary>
public enum SimpleBagState
{
	BAG,
	BAG_BODY,
	BAG_STAR_BODY,
	BAG_BODY_GEM,
	BAG_BODY_DRAGON,
	Identify,
	AgainRecast
}
