/*
 * Spawns the Bugsnag prefab outside the editor and caps the frame rate at 30. After one second it
 * clones eleven cats from the cat prefab, using levels from the saved cat data, and a quarter
 * second later it loads GardenScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    private CatDataCollection catDataCollection;
    public GameObject catPrefab;
    public GameObject Bugsnag;
    public Animator sceneAnimator;
    private void OnEnable()
    {
        if (!Application.isEditor)
        {
            Instantiate(Bugsnag);
        }
        Application.targetFrameRate = 30;
    }

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);
        catDataCollection = gameObject.GetService<DataService>().GetSingleData<CatDataCollection>("CAT_DATA_COLLECTION");

        // Reads list entries 0 to 9, so the collection needs at least ten items.
        for (int i = 0; i < 10; i++)
        {
            Cat newCat = GOFactory.CloneGO(catPrefab.gameObject).GetComponent<Cat>();
            newCat.isEgg = false;
            newCat.SetLevel(catDataCollection.list[i].level);
        }

        Cat egg = GOFactory.CloneGO(catPrefab.gameObject).GetComponent<Cat>();
        egg.isEgg = false;
        egg.SetLevel(catDataCollection.list[1].level);

        yield return new WaitForSeconds(0.25f);

        SceneManager.LoadScene("GardenScene");
    }
}
