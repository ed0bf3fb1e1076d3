/*
 * Shows exactly one of four goalkeeper objects, chosen by a color code, by switching both its
 * active state and its Renderer. The most recently started instance is exposed through a static
 * accessor.
 */
using UnityEngine;




public class GoalkeeperManager : MonoBehaviour

{

	public GameObject goalkeeper1;

	public GameObject goalkeeper2;

	public GameObject goalkeeper3;

	public GameObject goalkeeper4;

	/// <summary>
	/// Set in Start, so getInstance returns null until some instance's Start has run, for example
	/// when called from another object's Awake.
	/// </summary>
	private static GoalkeeperManager instance = null;

	void Start ()

	{

		instance = this;

	}



	public static GoalkeeperManager getInstance()

	{

		return instance;

	}



    public void updateGoalkeeper(int color)
    {
        // Only codes 0, 2, 4 and 6 are handled, mapping to goalkeepers 1 to 4; for example 4
        // selects goalkeeper3. Any other value changes nothing, so the current keeper stays
        // visible.
        switch (color)

        {

            case 0:

                goalkeeper1.SetActive(true);

                goalkeeper2.SetActive(false);

                goalkeeper3.SetActive(false);

                goalkeeper4.SetActive(false);



                // Each goalkeeper object needs a Renderer on itself, not just on a child, or
                // GetComponent returns null here.
                goalkeeper1.GetComponent<Renderer>().enabled = true;

                goalkeeper2.GetComponent<Renderer>().enabled = false;

                goalkeeper3.GetComponent<Renderer>().enabled = false;

                goalkeeper4.GetComponent<Renderer>().enabled = false;

                print ("0");

                break;

            case 2:



                goalkeeper1.SetActive(false);

                goalkeeper2.SetActive(true);

                goalkeeper3.SetActive(false);

                goalkeeper4.SetActive(false);



                goalkeeper1.GetComponent<Renderer>().enabled = false;

                goalkeeper2.GetComponent<Renderer>().enabled = true;

                goalkeeper3.GetComponent<Renderer>().enabled = false;

                goalkeeper4.GetComponent<Renderer>().enabled = false;

                print("2");

                break;



            case 4:



                goalkeeper1.SetActive(false);

                goalkeeper2.SetActive(false);

                goalkeeper3.SetActive(true);

                goalkeeper4.SetActive(false);



                goalkeeper1.GetComponent<Renderer>().enabled = false;

                goalkeeper2.GetComponent<Renderer>().enabled = false;

                goalkeeper3.GetComponent<Renderer>().enabled = true;

                goalkeeper4.GetComponent<Renderer>().enabled = false;

                print("4");

                break;



            case 6:



                goalkeeper1.SetActive(false);

                goalkeeper2.SetActive(false);

                goalkeeper3.SetActive(false);

                goalkeeper4.SetActive(true);



                goalkeeper1.GetComponent<Renderer>().enabled = false;

                goalkeeper2.GetComponent<Renderer>().enabled = false;

                goalkeeper3.GetComponent<Renderer>().enabled = false;

                goalkeeper4.GetComponent<Renderer>().enabled = true;

                print("6");

                break;

        }
    }

}
