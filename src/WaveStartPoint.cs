/*
 * Shows the start-point markers whose paths the next wave will use. Each StartPointClass links a
 * marker transform to the paths that begin there. When SpawnManager reports a new current wave,
 * Update hides every collider tagged StartPoint, fetches the next wave's paths and shows the
 * markers whose paths match. VisibleActualStartPoint shows the markers matched by the last fetch
 * again, with a timer flag the caller chooses.
 */
using UnityEngine;

[System.Serializable]
public class StartPointClass
{
	public Transform StartPoint;
	public PathTD[] path = new PathTD[1];
}

public class WaveStartPoint : MonoBehaviour
{
	//Warrning: 10 - maximum var for PathTD[] next_path
	private int prev_Wave = -1;
	
	public StartPointClass[] StartWavePoint = new StartPointClass[1];
	
	/// <summary>
	/// Read at indices 0–9, so the array from GetNextPath needs at least 10 entries; null slots are
	/// skipped.
	/// </summary>
	private PathTD[] next_path = new PathTD[10];	
	
	public void  VisibleActualStartPoint(bool flag_enable_timer)
	{
		for( int i = 0; i < StartWavePoint.Length; i++ )
		{
			for( int j = 0; j < StartWavePoint[i].path.Length; j++ )
			{
				for( int k = 0; k < 10; k++ )
				{
					if( ( next_path[k] != null) && (StartWavePoint[i].path[j] == next_path[k] ) )
					{
						StartWavePoint[i].StartPoint.GetComponent<StartPointGUI>().VisibleStartPoint(true, flag_enable_timer);
					}
					
				}
			}
		}
		
	}
	
	// Use this for initialization
	void Start ()
	{
		
 
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(prev_Wave != SpawnManager.GetCurrentWave())
		{
			// An infinite radius around the origin gathers every collider, so all markers are
			// hidden before the matching ones are shown again.
			Collider[] hit = Physics.OverlapSphere(Vector3.zero, Mathf.Infinity);
			foreach (Collider collider in hit) 
			{
				if (collider.tag == "StartPoint") 
				{
					collider.gameObject.GetComponent<StartPointGUI>().VisibleStartPoint(false, false);
				}
			}
			
			next_path = SpawnManager.GetNextPath();
			
			for( int i = 0; i < StartWavePoint.Length; i++ )
			{
				for( int j = 0; j < StartWavePoint[i].path.Length; j++ )
				{
					for( int k = 0; k < 10; k++ )
					{
						if( ( next_path[k] != null) && (StartWavePoint[i].path[j] == next_path[k] ) )
						{
							if( (SpawnManager.GetCurrentWave()!=0) || (GameControl.flag_wave_back == true) )
							{
								if(GameControl.flag_wave_back == true)
									StartWavePoint[i].StartPoint.GetComponent<StartPointGUI>().VisibleStartPoint(true, false);
								else
								{
									// prev_Wave is -1 only on the first change, so the first
									// markers shown get no timer.
									bool flag_enable_timer = (prev_Wave==-1)?false:true;
									StartWavePoint[i].StartPoint.GetComponent<StartPointGUI>().VisibleStartPoint(true, flag_enable_timer);
								}
							}
						}
						
					}
				}
			}
			
			prev_Wave = SpawnManager.GetCurrentWave();
		}
		
		
	}
}
