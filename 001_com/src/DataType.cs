/// <summary>
/// Scalars count up from 0; inserting a member shifts every later code.
/// </summary>
public enum DataType
{
	SBYTE = 0,
	BYTE,
	SHORT,
	USHORT,
	INT,
	UINT,
	UINT64,
	STRING,
	BOOL,
	BOOL_ARRAY,
	STRING_ARRAY,
	BYTE_ARRAY,
	SHORT_ARRAY,
	INT_ARRAY,
	USHORT_ARRAY,
	UINT_ARRAY,
	BOOL_A_A,
	STRING_A_A,
	BYTE_A_A,
	SHORT_A_A,
	INT_A_A,
	USHORT_A_A,
	UINT_A_A,
	UINT_A_A_A,
	/// <summary>
	/// PTYPE is fixed at 100, apart from the counted range.
	/// </summary>
	PTYPE = 100,
	/// <summary>
	/// LIST is 16777216 (2^24), the step a list adds to its element's code: above every scalar
	/// and custom type code, and small enough that a list of lists stays a positive int.
	/// </summary>
	LIST = 16777216
}
