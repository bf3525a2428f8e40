/*
 * Drives an object along z at a speed set by its side of x=0, destroys it when it gets too far
 * from the "car"-tagged object, and on collision either destroys it or restores its speed after
 * one second.
 */
using UnityEngine;
using System.Collections;

public class aracscript : MonoBehaviour {

	public  double ynokta;
	private double hiz; 
	private GameObject araba;
	private bool tamam=false;

	void Start () {
	
		araba=GameObject.FindGameObjectWithTag("car");
		Vector3 konum=transform.position;
		konum.y=(float)ynokta;
		transform.position=konum;
	if(transform.position.x<0)
  {
	// Negative x gives a z velocity of -0.5*50 = -25 and turns the object around; otherwise it is
	// 0.7*50 = 35.
	hiz=-0.5f;
	rigidbody.velocity=new Vector3(0,0,(float)(hiz*50));
	transform.Rotate(0,180,0);
	   }
	   else 
	{
		hiz=0.7f;
		rigidbody.velocity=new Vector3(0,0,(float)(hiz*50));
	   }
	
	
	}
	
	void Update () {
	
	}
	 void LateUpdate(){
	
	 if((araba.transform.position.z-transform.position.z>20))
	  Destroy(gameObject);
	  else if(transform.position.z - araba.transform.position.z>250)
	  Destroy(gameObject);
	  // Set once the object is within 100 units ahead and never cleared, so later collisions keep
	  // the object.
	  if((transform.position.z - araba.transform.position.z<100)) tamam=true;
	  
	
	}
	
	void OnCollisionEnter(){
	
	if(!tamam) Destroy(gameObject);
	else StartCoroutine(birazbekle());
	}
	IEnumerator birazbekle(){ 
yield return new WaitForSeconds(1);
	  if(transform.position.x<0)
  {
	hiz=-0.5f;
	rigidbody.velocity=new Vector3(0,0,(float)(hiz*50));
	
	   }
	   else 
	{
		hiz=0.7f;
		rigidbody.velocity=new Vector3(0,0,(float)(hiz*50));
	   }
	  }
	   
}
