/*
 * Shows health as a bar by scaling its object's height to current health over maximum health.
 * Start takes the starting scale and position as the full bar. damage and heal change health and
 * clamp it, and refresh, also run every frame, recomputes the height.
 */
using UnityEngine;

public class MinionJaugeScript : MonoBehaviour
{
	public int actualhp = 150 ;
	public int maxhp = 200 ;
	public bool gameOver ;
	public Vector3 barremaxhp ;
	public Vector3 actualbarrehp ;
	private Transform[] child ;
	private Vector3 posbarre ;
	public float testl ;
		// Use this for initialization
		void Start ()
		{
				posbarre = this.transform.position;
				actualbarrehp = barremaxhp = this.gameObject.transform.localScale ;
				refresh();
		}
	
	public void damage( int damageCount)
		{
		actualhp -=damageCount;
		if(actualhp <=0)
		{
			gameOver= true; 
			actualhp=0;
			Debug.Log("dead");
		}
		refresh();
			
		}  
	public void heal( int healCount)
	{
		actualhp +=healCount;
		if(actualhp >maxhp)
		{
			actualhp=maxhp;
			Debug.Log("full life");
		}
		refresh();
	}
	public void refresh()
			{
				// Full height is scaled by the health fraction, for example 150 of 200 with full
				// height 2 gives 1.5. The position is then put back to the one recorded at Start.
				actualbarrehp.y = (actualhp * barremaxhp.y)/maxhp;
				this.gameObject.transform.localScale = actualbarrehp;
				this.gameObject.transform.position = posbarre;
				
				
			}
	void Update()
	{
		refresh();
	}
}
