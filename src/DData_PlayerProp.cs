/*
 * Tracks one character's level and current HP, SP and break defense. The maxima come from a base
 * stats row plus a per-level gain, and Init must run before CalcMaxValue or LevelUp because both
 * read that stored row.
 */
using UnityEngine;

public class DData_PlayerProp_Status
{
	public DataFloat[] m_Values = new DataFloat[10];

	public DData_PlayerProp_Status()
	{
		for( int i=0; i<10; i++ )
			m_Values[i] = new DataFloat();
	}
	
	public void Clear()
	{
		for( int i=0; i<10; i++ )
			m_Values[i].SetValue( 0.0f );
	}
	
	/// <summary>
	/// An index outside 0 to 9 is ignored and returns 0, the same value that storing a 0 returns.
	/// </summary>
	public float SetStatus( int nIndex, float value )
	{
		if( nIndex <  0 ) 	  return 0.0f;
		if( nIndex >= 10 ) return 0.0f;
		
		m_Values[nIndex].SetValue( value );
		return value;
	}	
};

public class DData_PlayerProp
{
	public DataInt m_Level = new DataInt();
	
	public DataFloat m_HP			= new DataFloat();
	public DataFloat m_SP			= new DataFloat();
	public DataFloat m_BreakDefense	= new DataFloat();

	public DataFloat m_HPMax		= new DataFloat();
	public DataFloat m_SPMax		= new DataFloat();
	
	public DataFloat m_BreakDefenseMax = new DataFloat();
	
	public	DData_PlayerProp_Status  m_Status = new DData_PlayerProp_Status();
	
	SData_PlayerProp m_PlayerProp;

	public DData_PlayerProp()
	{		
	}
	
	public void Init( int nLevel, SData_PlayerProp playerProp )
	{	
		m_PlayerProp = playerProp;		
		m_Level.SetValue( nLevel );		
		
		m_PlayerProp = playerProp;
		
		CalcMaxValue();
		
		// A newly set-up character starts with full HP and break defense and with empty SP.
		m_HP.SetValue( m_HPMax.GetValue() );
		m_SP.SetValue( 0.0f );

		m_BreakDefense.SetValue( m_BreakDefenseMax.GetValue() );
		m_Status.Clear();
	}
	
	/// <summary>
	/// Each maximum is the base plus the gain times the level; for example, HPMax 100 and HPAd 10
	/// at level 3 give 130.
	/// </summary>
	public void CalcMaxValue()
	{
		int nLevel = m_Level.GetValue();
		
		m_HPMax.SetValue( m_PlayerProp.m_HPMax + m_PlayerProp.m_HPAd * nLevel );	
		m_SPMax.SetValue( m_PlayerProp.m_SPMax + m_PlayerProp.m_SPAd * nLevel );	
		m_BreakDefenseMax.SetValue( m_PlayerProp.m_BreakDefense + m_PlayerProp.m_BDAd * nLevel );
	}

	public int LevelUp()
	{
		int nLevel = m_Level.GetValue();
		nLevel ++;
		
		m_Level.SetValue( nLevel );
		
		CalcMaxValue();

		if( m_PlayerProp != null )
		{
			m_HP.SetValue( m_HPMax.GetValue() );
			m_BreakDefense.SetValue( m_BreakDefenseMax.GetValue() );
		}
		
		return nLevel;		
	}
	
	/// <summary>
	/// Adds the delta with no cap at m_HPMax here and returns what SetValue returns for the sum.
	/// </summary>
	public float AddHP( float delta_hp)
	{
		float fHP = m_HP.GetValue();
		fHP += delta_hp;

		return m_HP.SetValue( fHP );
	}

	public float AddSP( float delta_sp)
	{
		float fSP = m_SP.GetValue();
		fSP += delta_sp;

		return m_SP.SetValue( fSP );
	}

	public float AddBreakDefense( float delta_defense )
	{
		float fDefense = m_BreakDefense.GetValue();
		fDefense += delta_defense;

		return m_BreakDefense.SetValue( fDefense );
	}	
};
