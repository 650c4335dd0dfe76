using UnityEngine;
public class PlaneManager : MonoBehaviour {
    [HideInInspector]
    public GameObject SelectedPlane;
    void Start() {
        Transform[] planeObjs = GetComponentsInChildren<Transform>();
        foreach (Transform planeObj in planeObjs) {
            if(planeObj) {
                SelectedPlane = planeObj.gameObject;
            }
        }
    }
    public void UnlockPlanes() {
        int coin = PlayerPrefs.GetInt(Constants.coin);
        // Spending needs at least 50 coins under the coin key; with fewer the balance is left
        // unchanged.
        if(coin >= 50) {
            coin = coin - 50;
            PlayerPrefs.SetInt(Constants.coin, coin);
        }
    }
}
