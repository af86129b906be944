/*
 * Drives a tank upgrade screen that shows the coin balance and the current tank's reload time,
 * armor and damage, and slides the camera 20 units along x per tank. LoadTankData sets which
 * buttons work from the tank's locked state and stat limits. Each purchase runs in two steps: Buy
 * or an Add method checks coins, stores the purchase kind in whatWeBuying and opens the confirm
 * dialog. YesConfirmBuy then applies that kind, subtracts coins and refreshes the display. The
 * coin label is refreshed again whenever EventManager raises OnCoinsChanged.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class UpgradeUI : MonoBehaviour
{
    [Header("Text")]
    public Text coinsText;

    [Header("Button")]
    public Button selectButton;
    public Button buyButton;
    public Button AddArmorBT;
    public Button AddDamageBT;
    public Button AddReloadTimeBT;

    [Header("Image")]
    public GameObject lockedImage;

    [Header("Dialog Boxes")]
    public SimpleAnimation confirmDialogBox;
    public SimpleAnimation insufficientCoinsDialogBox;

    [Header("Dialog Box Texts")]
    public Text confirmDialogText;

    [Header("Upgrade")]
    public Text ReloadTimeText;
    public Text ArmorText;
    public Text DamageText;

    public TanksProperties[] tanks;

    [Header("Camera")]
    public float cameraMovementSpeed = 5f;

    private Vector3 newPos;     //smooth movement of camera left to right
    private Camera cam;

    private int currentActiveTankIndex;
    private int whatWeBuying;           //if 1 : buying tank , 2: reloade time, 3: armor, 4:damage
    /// <summary>
    /// Base upgrade cost, multiplied by (CharacterManager characterIndex + 1); with 100 and index 2
    /// an upgrade costs 300.
    /// </summary>
    public int priceForUpgrade;

    private void Start()
    {
        // Subscribes to coin changes before the first coin label is drawn.
        EventHandler();
        LoadCoinsData();


        // The camera is needed here because the target position below copies its y and z.
        cam = Camera.main;

        currentActiveTankIndex = CharacterManager.Instance.characterIndex;
        LoadTankData();

        if (currentActiveTankIndex == 0)
        {
            newPos = new Vector3(0, 1, -10);
        }
        else
        {
            // Tanks sit 20 units apart on x, so index 3 targets x = 60 at the camera's current
            // height and depth.
            newPos = new Vector3(20 * currentActiveTankIndex, cam.transform.position.y, cam.transform.position.z);
        }

    }


    private void Update()
    {//Move camera to left or right
        // Unity compares Vector3 values with a small tolerance, so the easing stops once the
        // camera is close enough to the target.
        if (cam.transform.position != newPos)
        {
            // Each frame covers a fraction of the remaining gap; speed 5 at 0.02 s per frame
            // closes 10% of it, so motion slows near the target.
            cam.transform.position = Vector3.Lerp(cam.transform.position, newPos, cameraMovementSpeed * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.Escape))
        {
            // GetKey is true on every frame the key is held, so Home can be called more than once
            // before the scene changes.
            Home();
        }
    }


    private void LoadCoinsData()
    {
        coinsText.text = "COINS " + CoinManager.Instance.Coins;
    }

    private void LoadTankData()
    {
        // A locked tank can only be bought: select and all three upgrade buttons are disabled, but
        // its stats are still shown.
        if (tanks[currentActiveTankIndex].locked)
        {
            lockedImage.SetActive(true);

            selectButton.interactable = false;
            buyButton.interactable = true;

            AddArmorBT.interactable = false;
            AddDamageBT.interactable = false;
            AddReloadTimeBT.interactable = false;
            // Concatenating with string.Empty converts the numeric stat to text.
            ReloadTimeText.text = string.Empty + tanks[currentActiveTankIndex].reloadTime;
            ArmorText.text = string.Empty + tanks[currentActiveTankIndex].armor;
            DamageText.text = string.Empty + tanks[currentActiveTankIndex].damage;

        }
        else
        {
            lockedImage.SetActive(false);
            selectButton.interactable = true;
            buyButton.interactable = false;

            // A reload upgrade lowers reload time, so it is offered only while the time is above
            // the minimum; armor and damage upgrades are offered only below their maximums.
            if (tanks[currentActiveTankIndex].reloadTime > tanks[currentActiveTankIndex].minReloadTime)
                AddReloadTimeBT.interactable = true;
            else
                AddReloadTimeBT.interactable = false;

            if (tanks[currentActiveTankIndex].damage < tanks[currentActiveTankIndex].maxDamage)
                AddDamageBT.interactable = true;
            else
                AddDamageBT.interactable = false;

            if (tanks[currentActiveTankIndex].armor < tanks[currentActiveTankIndex].maxArmor)
                AddArmorBT.interactable = true;
            else
                AddArmorBT.interactable = false;

            ReloadTimeText.text = string.Empty + tanks[currentActiveTankIndex].reloadTime;
            ArmorText.text = string.Empty + tanks[currentActiveTankIndex].armor;
            DamageText.text = string.Empty + tanks[currentActiveTankIndex].damage;
        }

    }

    public void Home()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void Shop()
    {
        SceneManager.LoadScene("Shop");
    }

    public void Buy()
    {
        // Coins are checked when the dialog opens; YesConfirmBuy deducts the price without
        // checking again.
        if (CoinManager.Instance.Coins >= tanks[currentActiveTankIndex].price)
        {
            whatWeBuying = 1;
            OpenConfirmDialog(tanks[currentActiveTankIndex].price);
        }
        else
        {
            OpenInSufficientCoinsBox();
        }
    }

    public void Select()
    {
        // Listeners are notified before the main menu scene is loaded.
        EventManager.Instance.OnClickSelect.Invoke();
        Home();
    }

    public void Next()
    {
        if (CharacterManager.Instance.characterIndex < tanks.Length - 1)
        {
            currentActiveTankIndex++;
            LoadTankData();
            // Shifts the camera target by the same 20-unit spacing that Start uses between tanks.
            newPos = new Vector3(newPos.x + 20, newPos.y, newPos.z);
            EventManager.Instance.OnClickNext.Invoke();
        }
    }

    public void Previous()
    {
        if (CharacterManager.Instance.characterIndex > 0)
        {
            currentActiveTankIndex--;
            LoadTankData();
            newPos = new Vector3(newPos.x - 20, newPos.y, newPos.z);
            EventManager.Instance.OnClickPrevious.Invoke();
        }
    }

    public void AddReloadTime()
    {
        // Uses the same limit as LoadTankData, so the method does nothing once the stat is capped.
        if (tanks[currentActiveTankIndex].reloadTime > tanks[currentActiveTankIndex].minReloadTime)
        {
            if (CoinManager.Instance.Coins >= priceForUpgrade * (CharacterManager.Instance.characterIndex + 1))
            {
                whatWeBuying = 2;
                OpenConfirmDialog(priceForUpgrade * (CharacterManager.Instance.characterIndex + 1));
            }
            else
            {
                OpenInSufficientCoinsBox();
            }
        }

    }

    public void AddArmor()
    {
        if (tanks[currentActiveTankIndex].armor < tanks[currentActiveTankIndex].maxArmor)
        {

            if (CoinManager.Instance.Coins >= priceForUpgrade * (CharacterManager.Instance.characterIndex + 1))
            {
                whatWeBuying = 3;
                OpenConfirmDialog(priceForUpgrade * (CharacterManager.Instance.characterIndex + 1));
            }
            else
            {
                OpenInSufficientCoinsBox();
            }
        }


    }

    public void AddDamage()
    {
        if (tanks[currentActiveTankIndex].damage < tanks[currentActiveTankIndex].maxDamage)
        {
            if (CoinManager.Instance.Coins >= priceForUpgrade * (CharacterManager.Instance.characterIndex + 1))
            {
                whatWeBuying = 4;
                OpenConfirmDialog(priceForUpgrade * (CharacterManager.Instance.characterIndex + 1));
            }
            else
            {
                OpenInSufficientCoinsBox();
            }
        }
    }

    private void OpenConfirmDialog(int val)
    {
        confirmDialogBox.Maximize();
        // val is the amount that YesConfirmBuy will deduct for the stored purchase kind.
        confirmDialogText.text = "Are you sure you want to buy this item for $" + val + " ?";
    }

    private void OpenInSufficientCoinsBox()
    {
        insufficientCoinsDialogBox.Maximize();
    }

    public void CloseInSufficientCoinsBox()
    {
        insufficientCoinsDialogBox.Minimize();
    }

    public void CloseConfirmDialog()
    {
        // Clearing the kind means a later YesConfirmBuy with no new Buy or Add call falls to the
        // default case and changes nothing.
        whatWeBuying = 0;
        confirmDialogBox.Minimize();
    }

    public void YesConfirmBuy()
    {
        switch (whatWeBuying)
        {
            case 1:
                // Each case changes the stat, deducts the same amount shown in the dialog and
                // reloads the tank data, so buttons update; for example, armor reaching its
                // maximum disables the armor button.
                tanks[currentActiveTankIndex].UnlockTank();
                CoinManager.Instance.MinusCoins(tanks[currentActiveTankIndex].price);
                LoadTankData();
                break;
            case 2:
                // Reload time drops 0.25 per purchase; armor rises by 50 and damage by 10 below.
                tanks[currentActiveTankIndex].DecreaseReloadTime(0.25f);
                CoinManager.Instance.MinusCoins(priceForUpgrade * (CharacterManager.Instance.characterIndex + 1));
                LoadTankData();
                break;
            case 3:
                tanks[currentActiveTankIndex].IncreaseArmor(50);
                CoinManager.Instance.MinusCoins(priceForUpgrade * (CharacterManager.Instance.characterIndex + 1));
                LoadTankData();
                break;
            case 4:
                tanks[currentActiveTankIndex].IncreaseDamage(10);
                CoinManager.Instance.MinusCoins(priceForUpgrade * (CharacterManager.Instance.characterIndex + 1));
                LoadTankData();
                break;
            default:
                break;
        }
        // Runs in every case, which closes the dialog and resets whatWeBuying to 0.
        CloseConfirmDialog();
    }

    //Events will invoked from EventManager
    private void EventHandler()
    {

        // Redraws the coin label from CoinManager each time the event fires.
        EventManager.Instance.OnCoinsChanged.AddListener(() =>
        {
            LoadCoinsData();
        });
    }
}
