/*
 * Uses its own GameObject as Central whenever none was assigned in the inspector.
 */
using UnityEngine;

public class AplicDamage : MonoBehaviour {

    public GameObject Central;

    private void Awake()
    {
        if (Central == null)
        {
            Central = this.gameObject;
        }
    }

    void Damage () {
		
	}

}
