/*
 * When a grenade hits anything not named "box", it explodes once. Every "Gangsters" object within
 * 5 units gets ApplyDamage and a pushing Rigidbody, every "Medical" object within 5 units gets
 * ApplyDamage, and the grenade then destroys itself.
 */
using UnityEngine;
/// <summary>
/// 榴弹：爆炸后伤害范围内的敌人/// 
/// </summary>
public class Grenade : MonoBehaviour {
	
	public GameObject GrenadeEffectObj;
	
	private bool isDestroyed = false;
	
	void OnCollisionEnter (Collision collision)
	{

		if (collision.gameObject.name == "box")
		{
			return;
		}
		
		if (!isDestroyed)
		{
			// Set before any other work, so later collisions in the same frame do nothing.
			isDestroyed = true;
			
			Instantiate(GrenadeEffectObj,transform.position,Quaternion.identity);
			
			GameObject [] enemys = GameObject.FindGameObjectsWithTag("Gangsters");
			
			GameObject [] medicals =  GameObject.FindGameObjectsWithTag("Medical");
			
			for(int i = 0;i < enemys.Length;i++)
			{
				GameObject enemy = enemys[i];
				
				float distance = Vector3.Distance(enemy.transform.position,transform.position);
				
				if(distance <= 5)
				{
					Vector3 vec3 = Vector3.Normalize(enemy.transform.position - transform.position);
					// The y part of the direction is lifted to the larger horizontal part, which
					// tilts the push upward.
					if(Mathf.Abs(vec3.z) > Mathf.Abs(vec3.x))
					{
						vec3.y = Mathf.Abs(vec3.z);
					}
					else
					{
						vec3.y = Mathf.Abs(vec3.x);
					}
				
					enemy.SendMessage("ApplyDamage",false);

					Rigidbody tempRig;
					tempRig = enemy.AddComponent("Rigidbody") as Rigidbody;
					tempRig.mass = 10;
					{
						// Force is vec3 × 5000 × (10 − distance) × 0.1: distance 2 gives 4000 ×
						// vec3, and distance 5 gives 2500 × vec3.
						enemy.rigidbody.AddForce(vec3 * 5000 * (10 - distance) * 0.1f);
					}
					
				}
			}
			
			for(int i = 0;i < medicals.Length;i++)
			{
				GameObject medical = medicals[i];
				
				float distance = Vector3.Distance(medical.transform.position,transform.position);
				
				if(distance <= 5)
				{
					medical.SendMessage("ApplyDamage");
				}
			}
			
			DestroyObject(gameObject);
		}
	}
}
