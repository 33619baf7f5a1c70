/*
 * Keeps the current run's cash and shows it as "$" plus the amount. AddCash doubles each gain
 * while PointDoubler is on. CommitCash adds the run total to the saved total. Reset and main-menu
 * events zero the run total.
 */
using UnityEngine;

public class Cash : JabSingleton<Cash>
{
	public CashScoreInst CashScoreInst;
	
	tk2dTextMesh m_text;
	int m_cash;
	
	protected void Start()
	{
		m_text = GetComponent<tk2dTextMesh>();
		
		JabSingleton<GameManager>.Instance.OnGameReset += GameRestart;
		JabSingleton<GameManager>.Instance.OnMainMenu += GameRestart;
	}
	
	void GameRestart( JabJect j, object o )
	{
		m_cash = 0;
		// Adding zero refreshes the text to "$0".
		AddCash( 0 );
	}
	
	public void AddCash( int _Val )
	{
		if(JabSingleton<GameSettings>.Instance.PointDoubler)
		{
			_Val *= 2;
		}
		
		m_cash += _Val;
		// Commit is needed for the tk2dTextMesh to show the new text.
		m_text.text = "$" + m_cash.ToString();
		m_text.Commit();
	}
	
	public void CommitCash()
	{
		JabSingleton<GameSettings>.Instance.TotalSavedCash += m_cash;
	}
	
	public CashScoreInst MakeCashScoreInst( int _Cash, Transform _Target )
	{
		// Spawns a label from the prefab, sets its number and launches it from the target.
		CashScoreInst ret = ( Instantiate(CashScoreInst.gameObject) as GameObject).GetComponent<CashScoreInst>();
		ret.SetScore(_Cash);
		ret.transform.position = _Target.position;
		ret.SetToTarget( _Target );
		return ret;
	}
	
	public int TotalCashInGame
	{
		get{ return m_cash; }
	}
}
