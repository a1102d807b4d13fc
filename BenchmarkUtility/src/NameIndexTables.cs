/*
 * Holds one static name-to-index dictionary that stays null until something assigns it.
 */
using System.Collections.Generic;

internal class NameIndexTables
{
	internal static Dictionary<string, int> NameIndex = null;
}
