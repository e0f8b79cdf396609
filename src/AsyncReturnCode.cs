/*
 * Storage result codes: none, not found, corrupt data, not enough space.
 */
using System;

public enum AsyncReturnCode
{
	None,
	NotFound,
	CorruptData,
	NotEnoughSpace,
}
