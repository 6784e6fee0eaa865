/*
 * Registers a fixed set of ESRI-authority spatial references with ProjEngine, each identified by a
 * numeric code.
 */
namespace LORDATIX.GeoFramework
{
	public static class ProjHelpers
	{
		public static void AddMinnesotaCountySubstitutions()
		{
			// Codes are added in pairs: each 1036xx code is followed by the 1037xx code with the
			// same last two digits, for xx from 00 through 07, giving sixteen calls in this order.
			ProjEngine.AddSpatialReferenceForProj6("ESRI" , 103600);
			ProjEngine.AddSpatialReferenceForProj6("ESRI" , 103700);

			ProjEngine.AddSpatialReferenceForProj6("ESRI" , 103601);
			ProjEngine.AddSpatialReferenceForProj6("ESRI" , 103701);

			ProjEngine.AddSpatialReferenceForProj6("ESRI" , 103602);
			ProjEngine.AddSpatialReferenceForProj6("ESRI" , 103702);

			ProjEngine.AddSpatialReferenceForProj6("ESRI" , 103603);
			ProjEngine.AddSpatialReferenceForProj6("ESRI" , 103703);

			ProjEngine.AddSpatialReferenceForProj6("ESRI" , 103604);
			ProjEngine.AddSpatialReferenceForProj6("ESRI" , 103704);

			ProjEngine.AddSpatialReferenceForProj6("ESRI" , 103605);
			ProjEngine.AddSpatialReferenceForProj6("ESRI" , 103705);

			ProjEngine.AddSpatialReferenceForProj6("ESRI" , 103606);
			ProjEngine.AddSpatialReferenceForProj6("ESRI" , 103706);

			ProjEngine.AddSpatialReferenceForProj6("ESRI" , 103607);
			ProjEngine.AddSpatialReferenceForProj6("ESRI" , 103707);
		}
	}
}
