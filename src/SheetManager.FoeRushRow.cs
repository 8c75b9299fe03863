/*
 * Declares the row type for the FoeRush sheet and the array field that holds its rows.
 */
using UnityEngine;
using LitJson;

public partial class SheetManager{
	public class FoeRushRow
	{
			
		public int foeCount;
		public int foeID;
		public int ID;
		public int Diff;
		public FoeRushRow()
		{

		}

	}
	public partial class _FoeRush
	{
			
		FoeRushRow[] _array;
	}
}
