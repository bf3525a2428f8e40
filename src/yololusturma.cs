/// <summary>
/// Keeps road ahead of the car: when the car comes within 300 units of the nokta mark, one yol copy
/// is placed 200 units past it and the mark advances by 200.
/// </summary>
[System.Serializable]
public class yololusturma : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject araba;
    private int nokta;
    public UnityEngine.GameObject yol;
    private int deger;
    public yololusturma() => nokta = 200;
    public virtual void Start() {
    }
    public virtual void Update() {
        if (nokta - araba.transform.position.z < 300) {
            UnityEngine.Object.Instantiate(yol, new UnityEngine.Vector3(0, 0, nokta + 200), UnityEngine.Quaternion.identity);
            nokta += 200;
        }
    }
    public virtual void Main() {
    }
}
