using UnityEngine;

public class Test : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Boucle sur toutes la matiere du jeux (plane, spike)
		foreach (Transform child in transform)
		{
			string name = child.gameObject.name;
			string[] temp = name.Split('_');
			Debug.Log(temp[0]);


			// Matches the part before the first underscore, e.g. "Plane_2".
			if(temp[0] == "Plane"){
				Instantiate(Resources.Load("Prefabs/sol1"),child.position,child.rotation);
				// Destroy waits until frame end, so the loop still sees every child.
				Destroy(child.gameObject);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnControllerColliderHit(ControllerColliderHit hit){
	}

    public void Pouet(){
        Debug.Log("Yeah! Event Cree");
    }
}
