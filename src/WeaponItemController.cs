using UnityEngine;
using UnityEngine.UI;
public class WeaponItemController : MonoBehaviour
{
    [SerializeField]
    private MyPlayerController.WeaponType weaponType;
    public int ammoCount;

    [SerializeField]
    private Text ammoCountText;
    // Start is called before the first frame update
    void Start()
    {
        // The label shows the serialized amount once at start; changing ammoCount later does not
        // update it.
        ammoCountText.text = ammoCount.ToString();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.GetComponent<MyPlayerController>()!=null)
        {
            TakeItem();
        }
    }

    public void TakeItem()
    {
            SceneController.Instance._weaponSystem.AddPlayerType(weaponType,ammoCount);
            // Given once, as the game's other pickups are.
            gameObject.SetActive(false);
    }
}
