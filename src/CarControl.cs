using UnityEngine;

public class CarControl : MonoBehaviour {
	bool gazmi;
	bool frenmi;
	double donus;

	public void gaz(bool acik){
		gazmi=acik;
	}
	public void fren(bool acik){
		frenmi=acik;
	}
	// the scripts divide the tilt by the speed: at a standstill 0/0, which counts as straight ahead
	public void direksiyon(double aci){
		if(double.IsNaN(aci)) aci=0;
		donus=System.Math.Max(-1,System.Math.Min(1,aci));
	}
	void FixedUpdate(){
		Vector3 hiz=rigidbody.velocity;
		if(frenmi) hiz.z=System.Math.Max(0,hiz.z-0.5f);
		else if(gazmi) hiz.z=System.Math.Min(60,hiz.z+0.2f);
		else hiz.z=System.Math.Max(0,hiz.z-0.02f);
		hiz.x=(float)(donus*hiz.z/2);
		rigidbody.velocity=hiz;
	}
}
