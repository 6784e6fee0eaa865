namespace LORDATIX.Units
{
	/// <summary>
	/// Unit of the coordinates of a spatial reference system.
	/// </summary>
	public enum eUnit
	{
		Undefined,
		Degree,
	}
}
