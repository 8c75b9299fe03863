/*
 * Fires timed animation events for one animated object. Events are registered per Animator state,
 * keyed by the hash of "Base Layer." plus the state name. Each state's list must be sorted with
 * SortEvent before EventUpdate runs, because the scan stops at the first event past its window.
 * Each EventUpdate call binds two caller-owned progress slots and places the current and next
 * states into them. It then copies the events whose time lies between each slot's last time and
 * the new time into a preallocated output array, and the return value counts the valid entries.
 */
using UnityEngine;
using System.Collections;

public class AnimatorEventMgr
{
	/// <summary>
	/// Maps a state's int hash to an ArrayList of its AnimatorEventData, kept in insertion order
	/// until SortEvent runs.
	/// </summary>
	Hashtable m_Hashtable = new Hashtable();
	public string m_Name;
	/// <summary>The death sound of the table (its type-13 row), an index into the sound pool.</summary>
	public int m_Global_soundEffect_index;
	/// <summary>
	/// Progress slots for the current and next state. EventUpdate replaces both with the caller's
	/// objects on each call, so a slot's last time lives in those objects between calls.
	/// </summary>
	public AnimatorEventState[]	m_EventState	= new AnimatorEventState[2];
	public	int				m_CurrentStateID;
	public	int				m_NextStateID;
	/// <summary>
	/// Reused output entries: each call overwrites them from index 0 and returns how many are
	/// valid. Entries past that count hold stale data, and one call must emit no more than 100
	/// events.
	/// </summary>
	public	EventValue[]	m_OutEventValues = new EventValue[100];
	
	public AnimatorEventMgr()
	{
		for( int i=0; i<100; i++ )
			m_OutEventValues[i] = new EventValue();
	}

	/// <summary>
	/// Sorts the first nCount entries ascending by m_FrameSec using adjacent swaps. Equal times
	/// keep their added order, because only a strictly greater time swaps.
	/// </summary>
	static	void bubbleSort(ArrayList ary, int nCount)   
	{   
		for(int i=0; i < nCount-1; i++)   
		{   
			for(int j = 0; j < nCount-i-1; j ++)   
			{   
				AnimatorEventData data0 = (AnimatorEventData)ary[j];
				AnimatorEventData data1 = (AnimatorEventData)ary[j+1];
				if(data0.m_FrameSec > data1.m_FrameSec)   
				{
					object pTemp = ary[j];   
					ary[j] = ary[j+1];   
					ary[j+1] = pTemp;   
				}
			}   
		}   
	} 	

	void Start ()
	{	
	}
	
	void Update ()
	{
	
	}

	public void SetName( string name )
	{
		m_Name = name;
	}

	/// <summary>
	/// Returns -1 for a missing state name. Otherwise it returns the number of distinct states
	/// registered so far, not the number of events, and it writes the computed hash back into data.
	/// </summary>
	public int AddEvent( AnimatorEventData data )
	{
		if( data.m_StateName == null ) return -1;
		
		data.m_StateNameHashID = Animator.StringToHash( "Base Layer." + data.m_StateName );
		if( m_Hashtable.ContainsKey( data.m_StateNameHashID ) == false )
		{
			m_Hashtable.Add( data.m_StateNameHashID, new ArrayList() );
		}
		
		ArrayList list = (ArrayList)m_Hashtable[data.m_StateNameHashID];
		list.Add( data );
		
		return m_Hashtable.Count;
	}

	/// <summary>
	/// Must run after the last AddEvent and before EventUpdate, since the scan there relies on
	/// ascending times.
	/// </summary>
	public void SortEvent()
	{
		foreach( ArrayList list in m_Hashtable.Values )
		{			
			bubbleSort( list, list.Count );
		}
	}
	
	/// <summary>
	/// A hash of 0 in newState0 or newState1 is treated as no state.
	/// </summary>
	public int EventUpdate( int newState0, float newTimer0, int newState1, float newTimer1, AnimatorEventState state0, AnimatorEventState state1 )
	{
		m_EventState[0] = state0;
		m_EventState[1] = state1;
		
		bool	bInEvent0 = false;
		bool	bInEvent1 = false;
		int		nEventNum = 0;
		
		int who;	
		// First pass: each slot already tracking the current state is marked 1, the next state 2,
		// and every other slot is freed.
		for( who=0; 
				 who<2; 
				 who++ )
		{		
			if( newState0 != 0 && m_EventState[who].m_StateHashID == newState0 )
			{
				m_EventState[who].m_bEvent = 1;
				
				bInEvent0 = true;
			}
			else if( newState1 != 0 && m_EventState[who].m_StateHashID == newState1 )
			{
				m_EventState[who].m_bEvent = 2;
				
				bInEvent1 = true;
			}
			else
			{
				m_EventState[who].m_bEvent = 0;	
			}
		}
		
		// A state not yet tracked takes the first free slot from time 0, so its events from 0 up
		// to the new time fire on this call.
		if( newState0 != 0 && bInEvent0 == false )
		{
			for( who=0; 
					 who<2; 
					 who++ )
			{		
				if( m_EventState[who].m_bEvent==0 )
				{
					m_EventState[who].m_StateHashID = newState0;
					m_EventState[who].m_CurrentFrameSec = 0.0f;
					m_EventState[who].m_bEvent = 1;
					break;
				}
			}			
		}
		if( newState1 != 0 && bInEvent1 == false )
		{
			for( who=0; 
					 who<2; 
					 who++ )
			{		
				if( m_EventState[who].m_bEvent==0 )
				{
					m_EventState[who].m_StateHashID = newState1;
					m_EventState[who].m_CurrentFrameSec = 0.0f;
					m_EventState[who].m_bEvent = 1;
					break;
				}
			}			
		}
		
		// Third pass: each slot scans the events of the state it tracks. A slot tracking neither
		// state is freed at the bottom of the loop.
		for( who=0; 
				 who<2; 
				 who++ )
		{
			if( m_EventState[who].m_StateHashID == newState0 )
			{
				if( m_EventState[who].m_StateHashID == 0 )
				{
					m_EventState[who].m_bEvent = 0;
					continue;
				}
								
				ArrayList tmpList = (ArrayList)m_Hashtable[newState0];
				if( tmpList == null ) continue;
				
				int count = tmpList.Count;
		
				m_EventState[who].m_bEvent = 1;

				float frame0 = m_EventState[who].m_CurrentFrameSec;
				int	  frame1 = (int)m_EventState[who].m_CurrentFrameSec;
				float frame2 = newTimer0; 							 				
				// A time that stood still (an animator frozen by a hit-stop) passes no event again.
				if( frame2 == frame0 ) continue;
						
				// The window is measured from the start of the old time's whole cycle: frame4 is
				// the old time's fractional part, and frame5 is the new time minus the old whole
				// part.
				float frame4 = frame0 - frame1;
				float frame5 = frame2 - frame1;
				
				// Caps the passes at the number of whole cycles crossed plus 6.
				int		frame0Inc = (int)frame5 + 6;
				
				// A new time below the old one widens the window to start at 0. For example, an
				// old time of 0.8 and a new time of 0.1 give the window 0 to 0.1.
				if( frame4 > frame5 )
				{			
					frame4 = 0;
				}

				int		i;
				int		j;
				
				AnimatorEventData data0;
				
				for( i=0; 
						 i<frame0Inc; 
						 i++ )
				{
					for( j=0; 
						 j<count; 
						 j++ )
					{
						data0 = (AnimatorEventData)tmpList[j];
				
						// Both bounds are inclusive. The first event later than the window ends
						// the whole scan, which relies on the list being sorted.
						if( data0.m_FrameSec >= frame4 )
						{
							if( data0.m_FrameSec > frame5 )
							{
								frame5 = -1.0f;
								break;
							}
							m_OutEventValues[nEventNum].m_id = data0.m_id;
							m_OutEventValues[nEventNum].m_para0 = data0.m_para0;
							m_OutEventValues[nEventNum].m_para1 = data0.m_para1;
							
							m_OutEventValues[nEventNum].m_para2 = data0.m_para2;
							m_OutEventValues[nEventNum].m_cameraShockID = data0.m_cameraShockID;
							m_OutEventValues[nEventNum].m_iParticleBindingFlag = data0.m_iParticleBindingFlag;				
							
							m_OutEventValues[nEventNum].m_int = data0.m_int;
							m_OutEventValues[nEventNum].m_iSoundID = data0.m_iSoundID;
							m_OutEventValues[nEventNum].m_pUsedParticle = data0.m_pUsedParticle;
							m_OutEventValues[nEventNum].m_ObjectShengcunTime = data0.m_ObjectShengcunTime;
							m_OutEventValues[nEventNum].m_ObjectJianju = data0.m_ObjectJianju;
							m_OutEventValues[nEventNum].m_ObjectBirthX = data0.m_ObjectBirthX;
							m_OutEventValues[nEventNum].m_ObjectBirthY = data0.m_ObjectBirthY;
							m_OutEventValues[nEventNum].m_ObjectBirthRadius = data0.m_ObjectBirthRadius;
							m_OutEventValues[nEventNum].m_ObjectBirthTime = data0.m_ObjectBirthTime;
							
							m_OutEventValues[nEventNum].m_trailRenderType = data0.m_trailRenderType;
							m_OutEventValues[nEventNum].m_trailColorScale = data0.m_trailColorScale;
							
							nEventNum ++;
						}
					}
					
					if( frame5 <= 0.0f ) break;
					
					// No event lay past the window, so the time may have wrapped, and the window
					// is shifted back one whole cycle. For example, with an old time of 0.9, a new
					// time of 1.1 and events at 0.2 and 0.95, the first pass emits 0.95. The
					// second pass then checks -0.1 to 0.1 and stops at 0.2.
					frame1++;
					frame0 = frame0;
					frame4 = frame0 - frame1;
					frame5 = frame2 - frame1;
				
					if( frame5 <= 0.0f ) break;
				}	
							
				// The next call starts its window from this stored time.
				m_EventState[who].m_CurrentFrameSec = newTimer0;
				
				continue;
			}
			
			if( m_EventState[who].m_StateHashID == newState1 )
			{
				if( m_EventState[who].m_StateHashID == 0 )
				{
					m_EventState[who].m_bEvent = 0;
					continue;
				}
								
				ArrayList tmpList = (ArrayList)m_Hashtable[newState1];
				if( tmpList == null ) continue;
				
				int count = tmpList.Count;
				
				m_EventState[who].m_bEvent = 2;
				
				float frame0 = m_EventState[who].m_CurrentFrameSec;
				int	  frame1 = (int)m_EventState[who].m_CurrentFrameSec;
				float frame2 = newTimer1; 							
				// A time that stood still (an animator frozen by a hit-stop) passes no event again.
				if( frame2 == frame0 ) continue;
				
				float frame4 = frame0 - frame1;
				float frame5 = frame2 - frame1;
				
				int		frame0Inc = (int)frame5 + 6;
				
				if( frame4 > frame5 )
				{			
					frame4 = 0;
				}
				
				int		i;
				int		j;
				AnimatorEventData data0;
				
				for( i=0; 
						 i<frame0Inc; 
						 i++ )
				{
					for( j=0; 
						 j<count; 
						 j++ )
					{
						data0 = (AnimatorEventData)tmpList[j];
				
						if( data0.m_FrameSec >= frame4 )
						{
							if( data0.m_FrameSec > frame5 )
							{
								frame5 = -1.0f;
								break;
							}

							m_OutEventValues[nEventNum].m_id = data0.m_id;
							m_OutEventValues[nEventNum].m_para0 = data0.m_para0;
							m_OutEventValues[nEventNum].m_para1 = data0.m_para1;
							
							m_OutEventValues[nEventNum].m_para2 = data0.m_para2;
							m_OutEventValues[nEventNum].m_cameraShockID = data0.m_cameraShockID;
							m_OutEventValues[nEventNum].m_iParticleBindingFlag = data0.m_iParticleBindingFlag;				

							m_OutEventValues[nEventNum].m_int = data0.m_int;
							m_OutEventValues[nEventNum].m_iSoundID = data0.m_iSoundID;
							m_OutEventValues[nEventNum].m_pUsedParticle = data0.m_pUsedParticle;
							m_OutEventValues[nEventNum].m_ObjectShengcunTime = data0.m_ObjectShengcunTime;
							m_OutEventValues[nEventNum].m_ObjectJianju = data0.m_ObjectJianju;
							m_OutEventValues[nEventNum].m_ObjectBirthX = data0.m_ObjectBirthX;
							m_OutEventValues[nEventNum].m_ObjectBirthY = data0.m_ObjectBirthY;
							m_OutEventValues[nEventNum].m_ObjectBirthRadius = data0.m_ObjectBirthRadius;
							m_OutEventValues[nEventNum].m_ObjectBirthTime = data0.m_ObjectBirthTime;
							
							m_OutEventValues[nEventNum].m_trailRenderType = data0.m_trailRenderType;
							m_OutEventValues[nEventNum].m_trailColorScale = data0.m_trailColorScale;
							
							nEventNum ++;
						}
					}
					
					if( frame5 <= 0.0f ) break;
					
					frame1++;
					frame0 = frame0;
					frame4 = frame0 - frame1;
					frame5 = frame2 - frame1;
				
					if( frame5 <= 0.0f ) break;
				}	
				
				m_EventState[who].m_CurrentFrameSec = newTimer1;		
				
				continue;
			}
			
			m_EventState[who].m_bEvent = 0;
		}
		return nEventNum;
	}
};
