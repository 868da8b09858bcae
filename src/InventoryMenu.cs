using UnityEngine;
using UnityEngine.UI;

// The inventory menu contains three slots for each component of the weapon in the Weapon and one of each of its respective components.
// This is a transient container meant for showing what is being equipped. Modification is not permitted!
public class InventoryMenu : MonoBehaviour
{
    // The main container for the inventory menu
    private GameObject menuHolder;
    // The weapon that contains the three components of circuit, prism, and core
    private Weapon weapon;
    
    // The holder for the circuit equipped in the weapon
    private Image circuitHolder;

    // The holder for the prism equipped in the weapon
    private Image prismHolder;

    // The holder for the core equipped in the weapon
    private Image coreHolder;
    
    // Start is called before the first frame update
    void Start()
    {
// Collect the GameObjects and their respective components
        menuHolder = transform.Find("Menu Holder").gameObject;
        menuHolder.SetActive(false);

        // These paths are relative to this object, so renaming a child under Menu Holder breaks
        // the lookup when the scene starts.
        circuitHolder = transform.Find("Menu Holder/2x3/Circuit").gameObject.GetComponent<Image>();
        prismHolder = transform.Find("Menu Holder/2x3/Prism").gameObject.GetComponent<Image>();
        coreHolder = transform.Find("Menu Holder/2x3/Core").gameObject.GetComponent<Image>();

        // Needs an active object named "Weapon" with a Weapon component when this Start runs.
        weapon = GameObject.Find("Weapon").GetComponent<Weapon>();
    }

    // Update is called once per frame
    void Update()
    {
// If the inventory is to be opened, first check that neither the inventory or the pause menu are open before
// Setting the inventory visible and freezing the game
        if (Input.GetKeyDown(KeyCode.I) && !manager.gameIsPaused && !manager.inventoryActive) {
            menuHolder.SetActive(true);
            manager.FreezeGame();
            manager.inventoryActive = true;
            // Refreshed on every open so the slots match whatever is equipped at that moment.
            UpdateWeaponInInventory();
        } else if (Input.GetKeyDown(KeyCode.I) || Input.GetKeyDown(KeyCode.Escape)) {
// If the inventory is open and the player presses either I or Esc, the inventory closes and the game unfreezes
                if (manager.inventoryActive) {
                    // This branch is also reached by Esc while only the pause menu is open. The
                    // inventoryActive check leaves that case to PauseMenu.
                    menuHolder.SetActive(false);
                    manager.UnfreezeGame();
                    // inventoryActive stays true briefly so PauseMenu ignores the same Esc press.
                    // UnfreezeGame runs first because Invoke follows the time scale and would
                    // never fire at 0.
                    Invoke("enablePauseMenu", 0.1f);
                }
            }
    }
    // Stop the pause menu from opening immediately since it is activated by the same key
    void enablePauseMenu() {
        manager.inventoryActive = false;
    }
    // Update the images used in containers to display the proper component equipped in the weapon
    void UpdateWeaponInInventory() {
        // Each holder needs a MouseOverText component, and the weapon must have its three
        // component objects and data assigned.
        circuitHolder.sprite = weapon.circuitObject.sprite;
        circuitHolder.gameObject.GetComponent<MouseOverText>().text = weapon.circuit.description;

        coreHolder.sprite = weapon.coreObject.sprite;
        coreHolder.gameObject.GetComponent<MouseOverText>().text = weapon.core.description;

        prismHolder.sprite = weapon.prismObject.sprite;
        prismHolder.gameObject.GetComponent<MouseOverText>().text = weapon.prism.description;
    }
}
