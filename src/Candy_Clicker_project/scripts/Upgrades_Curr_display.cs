using UnityEngine;
using UnityEngine.UI;
using LormeDor.UI;
/// <summary>
/// The script that displays the amounts of currencies 
/// </summary>
public class Upgrades_Curr_display : MonoBehaviour
{
    //Display variables
    public Text display_current_money;

    //Links
    public Money money;
    public PrestigeSystem ps;
    
    //Type of the menu 
    public int menu_type;
    /// <summary>
    /// menu_type is 0 for candies, 1 for money and 2 for candy juice. The format arguments 1, 4 and
    /// 5 match those used for the same currencies elsewhere. Other values leave the text as it was.
    /// </summary>
    private void Update()
    {
        //0 - candy
        //1 - money
        //2 - candy juice

        switch (menu_type)
        {
            //Candies
            case 0:
                display_current_money.text = CurrencyExchange.Instance.GetCurrencyIntoString(money.candies_2,1);
                break;
            //Money
            case 1:
                display_current_money.text = CurrencyExchange.Instance.GetCurrencyIntoString(money.money,4);
                break;
            //Candy juice
            case 2:
                display_current_money.text = CurrencyExchange.Instance.GetCurrencyIntoString(ps.CJ,5) +" CJ";
                break;
        }
       
    }
    //Menu changes
    public void Money()
    {
        // The text only changes on the next Update.
        menu_type = 1;
    }

    public void CJ()
    {
        menu_type = 2;
    }

    public void Candies()
    {
        menu_type = 0;
    }

}
