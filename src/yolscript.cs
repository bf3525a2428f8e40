/// <summary>
/// Destroys this object once the object tagged "car" is more than 120 units ahead of it along z,
/// checked each frame.
/// </summary>
[System.Serializable]
public class yolscript : UnityEngine.MonoBehaviour {
    private UnityEngine.GameObject araba;
    public yolscript() {
    }
    public virtual void Start() {
        araba = UnityEngine.GameObject.FindGameObjectWithTag("car");
    }
    public virtual void Update() {
        // Car at z 250 and this object at z 100 gives 150, so it is destroyed; a car behind gives
        // a negative difference.
        if (araba.transform.position.z - this.transform.position.z > 120) UnityEngine.Object.Destroy(this.gameObject);
    }
    public virtual void Main() {
    }
}
