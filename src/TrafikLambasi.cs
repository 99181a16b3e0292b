/*
 * Cycles three child objects once per second so exactly one is active: child 1, then child 2, then
 * child 0, repeating. Start must fetch the children before Update uses them.
 */
using UnityEngine;

public class TrafikLambasi : MonoBehaviour
{
    Transform kirmizi, sari, yesil;    
    float timer;
    int index;

    // Use this for initialization
    void Start()
    {
        kirmizi = transform.GetChild(0);
        sari = transform.GetChild(1);
        yesil = transform.GetChild(2);
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= 1f)
        {
            timer = 0;
            index++;
            // Nothing changes before the first second passes, so the scene's initial states show
            // until then.
            if (index > 2)
            {
                index = 0;
            }
            switch (index)
            {
                case 0:
                    sari.gameObject.SetActive(false);
                    yesil.gameObject.SetActive(false);
                    kirmizi.gameObject.SetActive(true);
                    break;
                case 1:
                    sari.gameObject.SetActive(true);
                    yesil.gameObject.SetActive(false);
                    kirmizi.gameObject.SetActive(false);
                    break;
                case 2:
                    sari.gameObject.SetActive(false);
                    yesil.gameObject.SetActive(true);
                    kirmizi.gameObject.SetActive(false);
                    break;
            }
        }
    }
}
