/// <summary>
/// Spawns traffic ahead of araba. Whenever the next spawn point (first z 150) is under 200 units
/// ahead, it clones a random araclar vehicle into a random lane there and moves the point 50
/// further on.
/// </summary>
[System.Serializable]
public class aracolusturma : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject araba;
    private int nokta;
    public UnityEngine.GameObject[] araclar;
    public float[] seritler;
    private System.Random rastgele;
    public aracolusturma() {
        nokta = 150;
        rastgele = new System.Random();
    }
    public virtual void Update() {
        if (nokta - araba.transform.position.z < 200) {
            UnityEngine.Object.Instantiate(araclar[rastgele.Next(araclar.Length)], new UnityEngine.Vector3(seritler[rastgele.Next(seritler.Length)], 0, nokta), UnityEngine.Quaternion.identity);
            nokta += 50;
        }
    }
}
