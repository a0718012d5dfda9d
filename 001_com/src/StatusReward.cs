/// <summary>
/// Byte-backed states: canNotGet is 0, Get is 1, hadGet is 2.
/// </summary>
public enum StatusReward : byte
{
	canNotGet,
	Get,
	hadGet,
	// The welfare views' names: Fail and noGet can not be taken yet, NotGet was taken.
	Fail = canNotGet,
	noGet = canNotGet,
	NotGet = hadGet
}
