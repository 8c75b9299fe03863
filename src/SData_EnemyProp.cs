// An enemy's base properties, one tab-separated row of SDataTable/EnemyProp (ID, HP, energy, speed, attack).
public class SData_EnemyProp : SData_BaseData
{
	public class BaseProp
	{
		public float m_fHPMax = 0;
		public float m_fEnergyMax = 0;
		public float m_fSpeedMax = 0;
		public float m_fAttackMax = 0;
	}

	public BaseProp m_PlayerBaseProp = new BaseProp();

	/// <summary>
	/// Reads the columns in order: the ID, then the four maxima. A line with fewer than
	/// GetDataNum() columns returns -1 and sets nothing. Otherwise it returns the line's column
	/// count, which can be above 5.
	/// </summary>
	public override int InputData (string str_line)
	{
		TextDataProcess line_data_str = new TextDataProcess (str_line);
		int len = line_data_str.GetDataNum ();
		if (len < GetDataNum ())
		{
			return -1;
		}
		line_data_str.GetInt (out this.nID);
		line_data_str.GetFloat (out m_PlayerBaseProp.m_fHPMax);
		line_data_str.GetFloat (out m_PlayerBaseProp.m_fEnergyMax);
		line_data_str.GetFloat (out m_PlayerBaseProp.m_fSpeedMax);
		line_data_str.GetFloat (out m_PlayerBaseProp.m_fAttackMax);
		return len;
	}

	public override int GetDataNum ()
	{
		// Must match the five reads in InputData, so a new column means raising this count.
		return 5;
	}
};
