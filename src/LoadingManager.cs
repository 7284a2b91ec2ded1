/*
 * Streams scenery in around the player's aircraft by swapping placeholder objects for prefabs
 * loaded from Resources. Terrain pivots under a parent, runway markers and scenery items are each
 * replaced once the aircraft comes within a distance, and the placeholder is deactivated so later
 * checks skip it. Start gathers the pivots and schedules a distance check every two seconds plus a
 * single late load after three seconds. firstThingsFirst spawns the mission's starting airport and
 * creates the lists that loadLate and checkList read, so it has to run before those.
 */
using UnityEngine;
using System.Collections;

public class LoadingManager : MonoBehaviour
{
    public GameObject[] quadsTerrenos;
    public GameObject[] runways;

    public GameObject[] buildinsCenario;
    public GameObject[] lateLoad;


    /// <summary>
    /// These defaults only last until the first check, which recomputes all three from the camera's
    /// far clip plane.
    /// </summary>
    public int distanciaTerrenos = 25000;
    public int distanciaAirports = 8000;
    public int distanciaItens = 5000;

    public ArrayList toLoadCenarioItens;
    public ArrayList toLoadLate;

    /// <summary>
    /// Scratch buffer reused by checkList; it is emptied at the start of each call.
    /// </summary>
    public ArrayList listaTemp;

    int indiceQuads;
    Aircraft aircraft;

    public GameObject pivotTerrenoParent;

    void Start()
    {

        // The result includes pivotTerrenoParent's own Transform as well as active children, so
        // the parent lands in quadsTerrenos too; the name filter below only processes entries
        // containing "Pivot_Terreno".
        Transform[] lst = pivotTerrenoParent.GetComponentsInChildren<Transform>();

        quadsTerrenos = new GameObject[lst.Length];

        for (int _i = 0; _i < quadsTerrenos.Length; _i++)
        {
            quadsTerrenos[_i] = lst[_i].gameObject;
        }

        //no caso de cagadas, vai ficar verificando tudo
        InvokeRepeating("loadingManager", 2, 2);
        // loadLate iterates toLoadLate, which firstThingsFirst creates, so that call needs to have
        // happened within these three seconds.
        Invoke("loadLate", 3);

    }


    private void loadingManager()
    {
        // The first tick only finds the aircraft and sizes the ranges, then returns; streaming
        // starts on the next tick. If no Aircraft exists yet, this branch repeats every tick.
        if (aircraft == null)
        {
            //pega a referencia do aviao do jogador
            aircraft = GameObject.FindObjectOfType<Aircraft>();

            // Example: farClipPlane 20000 gives terrain range 10000, and airports and items 5000
            // each.
            distanciaTerrenos = (int)(Camera.main.farClipPlane * .5f);
            distanciaAirports = (int)(distanciaTerrenos / 2.0f);
            distanciaItens = distanciaAirports;
            return;
        }

        foreach (GameObject obj in quadsTerrenos)
        {
            if (obj.activeInHierarchy)
            {
                float dist = Vector3.Distance(obj.transform.position, aircraft.transform.position);

                if (dist < distanciaTerrenos)
                {

                    // Example: "Pivot_Terreno_3_4" splits into Pivot, Terreno, 3, 4; tokens from
                    // index 2 rebuild "_3_4", loading "NewTerrain/Terrain_3_4".
                    if (obj.name.IndexOf("Pivot_Terreno") >= 0)
                    {

                        //carregar o objeto
                        string[] tkts = obj.name.Split('_');

                        string indice = string.Empty;
                        for (int _i = 2; _i < tkts.Length; _i++)
                        {
                            indice += "_" + tkts[_i];
                        }

                        // A missing prefab makes terrainPrefab null and the transform access
                        // throws; the error is logged and the pivot is still deactivated below, so
                        // it is not retried.
                        try
                        {
                            GameObject terrainPrefab = (GameObject)Resources.Load("NewTerrain/Terrain" + indice);
                            GameObject quad = (GameObject)Instantiate(terrainPrefab, terrainPrefab.transform.position, terrainPrefab.transform.rotation);
                            quad.name = "000: " + quad.name;
                        }
                        catch (System.Exception e)
                        {

                            Debug.Log("Erro: " + indice);
                            Debug.Log(e.ToString());

                        }

                        //desativa o objeto antigo
                        obj.SetActive(false);
                    }

                }

            }

        }



        foreach (GameObject run in runways)
        {
            if (run.activeInHierarchy)
            {
                float dist = Vector3.Distance(run.transform.position, aircraft.transform.position);

                if (dist < distanciaAirports)
                {
                    // Runway names need an underscore, with the ICAO code as the second token,
                    // e.g. "Runway_ABCD" gives "ABCD"; this split sits outside the try block.
                    string icao = run.name.Split('_')[1];

                    // All three prefabs are loaded before any is instantiated, so if Runway is
                    // missing the Texture copy has already been created when the exception is
                    // caught.
                    try
                    {
                        GameObject objText = (GameObject)Resources.Load("Texture/Texture_" + icao);
                        GameObject objPista = (GameObject)Resources.Load("Runway/Runway_" + icao);
                        GameObject objBuildings = (GameObject)Resources.Load("Buildings/Buildings_" + icao);

                        ///cria as instancias
                        GameObject newText = (GameObject)Instantiate(objText, objText.transform.position, objText.transform.rotation);
                        GameObject newPista = (GameObject)Instantiate(objPista, objPista.transform.position, objPista.transform.rotation);
                        GameObject newBuildings = (GameObject)Instantiate(objBuildings, objBuildings.transform.position, objBuildings.transform.rotation);

                        newText.name = "000: " + newText.name;
                        newPista.name = "000: " + newPista.name;
                        newBuildings.name = "000: " + newBuildings.name;
                    }
                    catch (System.Exception e)
                    {

                        Debug.Log(e.ToString());

                    }
                    ///desativa a runway original
                    run.SetActive(false);
                }

            }

        }



        /*
         * Coisas a serem carregadas
         */
        foreach (GameObject cenario_item in buildinsCenario)
        {
            if (cenario_item.activeInHierarchy)
            {
                float dist = Vector3.Distance(cenario_item.transform.position, aircraft.transform.position);

                if (dist < distanciaItens)
                {
                    // Item names follow the same pattern as runways; the second token selects a
                    // prefab at the Resources root, e.g. "Item_Tower" loads "item_Tower".
                    string nome = cenario_item.name.Split('_')[1];


                    try
                    {
                        GameObject itemObj = (GameObject)Resources.Load("item_" + nome);
                        GameObject newItem = (GameObject)Instantiate(itemObj, itemObj.transform.position, itemObj.transform.rotation);
                        newItem.name = "000: " + newItem.name;
                    }
                    catch (System.Exception e)
                    {

                        Debug.Log(e.ToString());

                    }

                    // Deactivating regardless of success means a failed item load is never
                    // attempted again.
                    cenario_item.SetActive(false);
                }

            }

        }



    }


    void loadLate()
    {
        // Entries are scene objects from lateLoad, cloned in place at their own position and
        // rotation; the originals are left as they are.
        foreach (GameObject obj in toLoadLate)
        {
            GameObject newObj = (GameObject)Instantiate(obj, obj.transform.position, obj.transform.rotation);
            newObj.name = "000:  " + newObj.name;
        }


        // Loaded and spawned once per call; a missing AIRPORTS_LIGHTS resource throws here without
        // a catch.
        GameObject lights = (GameObject)Resources.Load("AIRPORTS_LIGHTS");
        GameObject newLights = (GameObject)Instantiate(lights, lights.transform.position, lights.transform.rotation);
        newLights.name = "000: " + newLights.name;

    }



    //retorna uma lista de itens que nao foram afetados pela verificação
    public ArrayList checkList(ArrayList lst, float minDistance)
    {

        // Null or empty input returns null rather than an empty list.
        if (lst != null && lst.Count > 0)
        {

            if (listaTemp.Count > 0)
            {
                listaTemp.RemoveRange(0, listaTemp.Count);

            }

            foreach (GameObject obj in lst)
            {

                float distance = Vector3.Distance(obj.transform.position, aircraft.transform.position);

                // Example: three objects, one nearer than minDistance, give one new instance and a
                // returned list of the other two.
                if (distance < minDistance)
                {

                    GameObject newObj = (GameObject)Instantiate(obj, obj.transform.position, obj.transform.rotation);
                    newObj.name = "000:  " + newObj.name;

                }
                else
                {
                    listaTemp.Add(obj);
                }

            }

            // The caller's list is emptied, so the caller has to keep the returned list to retain
            // the far objects.
            lst.RemoveRange(0, lst.Count);
            // A fresh list is built because listaTemp is cleared and refilled on the next call.
            lst = new ArrayList();
            foreach (GameObject obj in listaTemp)
            {
                lst.Add(obj);
            }


            return lst;

        }
        else
        {
            return null;
        }
    }


    public void firstThingsFirst()
    {
        //começa a carregar os recursos de acordom com as missoes
        Mission mission = MissionCreator.mission;
        // Without a mission the code "NONE" is used, so the loads below look for Texture_NONE,
        // Runway_NONE and Buildings_NONE.
        if (mission == null)
        {

            mission = new Mission();
            mission.aeroportoInicial = "NONE";

        }

        //primeira coisa: aeroporto inicial
        listaTemp = new ArrayList();
        toLoadCenarioItens = new ArrayList();
        toLoadLate = new ArrayList();


        // The starting airport is spawned at once instead of waiting for the distance check, and
        // none of these loads is guarded by a try block.
        GameObject objText = (GameObject)Resources.Load("Texture/Texture_" + mission.aeroportoInicial);
        GameObject objPista = (GameObject)Resources.Load("Runway/Runway_" + mission.aeroportoInicial);
        GameObject objBuildings = (GameObject)Resources.Load("Buildings/Buildings_" + mission.aeroportoInicial);


        //instancia eles aqui

        GameObject newText = (GameObject)Instantiate(objText, objText.transform.position, objText.transform.rotation);
        GameObject newPista = (GameObject)Instantiate(objPista, objPista.transform.position, objPista.transform.rotation);
        GameObject newBuildings = (GameObject)Instantiate(objBuildings, objBuildings.transform.position, objBuildings.transform.rotation);

        newText.name = "000: " + newText.name;
        newPista.name = "000: " + newPista.name;
        newBuildings.name = "000: " + newBuildings.name;



        //desativando as pistas designadas para carregar o aeroporto inicial

        foreach (GameObject run in runways)
        {

            // Case-insensitive substring match: code "abcd" deactivates "Runway_ABCD", so
            // loadingManager will not spawn that airport a second time.
            if (run.name.ToLower().IndexOf(mission.aeroportoInicial.ToLower()) >= 0)
            {
                run.SetActive(false);
            }

        }


        //coloca as coisas para carregar late
        foreach (GameObject lateObj in lateLoad)
        {
            // Copied now so loadLate, scheduled three seconds after Start, has something to clone.
            toLoadLate.Add(lateObj);
        }

    }
}
