/// <summary>
/// Lazily built singleton with no state; CreateInstance and GetInstance both create it once and
/// then return that same object.
/// </summary>
public class GlobalData {
	public GlobalData(){}
	private static GlobalData m_pInstance;
	public static GlobalData CreateInstance(){
		if(m_pInstance == null){
			m_pInstance = new GlobalData();
			m_pInstance.Init();
		}
			
		return m_pInstance;
	}
    public static GlobalData GetInstance(){
		if(m_pInstance == null){
			CreateInstance();			
		} 
			
		return m_pInstance;
	}	
	
	public int Init() {
		
		return 1;		
	}
}
