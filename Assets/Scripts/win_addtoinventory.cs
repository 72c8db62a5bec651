/*
 * Adds gained items to the player and shows them in a popup. AddToInventory puts each id into both
 * the player's inventory and the popup's gui_inventory until max_inventory is reached. Update then
 * removes the oldest shown item every 2 seconds and hides and resets the popup once it is empty.
 */
using UnityEngine;

public class win_addtoinventory : MonoBehaviour
{
    [SerializeField] private gui_inventory inventory;
    [SerializeField] private sc_info script_info;
    [SerializeField] private sc_language script_language;
    [SerializeField] private windows script_windows;
    [SerializeField] private sc_player script_player;
    [SerializeField] private sc_game script_game;
    private float reset_timer;

    private void Start()
    {
    }

    private void Update()
    {
        if (inventory.objects.Count > 0)
        {
            reset_timer += Time.deltaTime;
            if (reset_timer > 2f)
            {
                inventory.objects.RemoveAt(0);
                // scale.x is kept equal to the number of shown items.
                inventory.scale.x = inventory.objects.Count;
                if (inventory.objects.Count <= 0)
                {
                    gameObject.SetActive(false);
                    inventory.Reset();
                }

                reset_timer = 0f;
            }
        }
    }

    public void AddToInventory(int[] _objects)
    {
        bool inventory_full = false;
        for (int i = 0; i < _objects.Length; i++)
        {
            if (script_player.inventory.Count < script_player.max_inventory)
            {
                script_player.inventory.Add(_objects[i]);
                inventory.objects.Add(_objects[i]);
                inventory.scale.x = inventory.objects.Count;
            }
            else
            {
                // Items added before the cap was hit stay in the inventory and the rest are
                // dropped. Help box 1 is shown, and neither the sound nor the save happens.
                script_windows.helpbox.Activate(1);
                inventory_full = true;
                break;
            }
        }

        if (inventory_full)
            return;
        if (inventory.objects.Count > 0 && !gameObject.active)
        {
            gameObject.SetActive(true);
        }

        GetComponent<AudioSource>().Play();
        script_game.Save();
    }
}
