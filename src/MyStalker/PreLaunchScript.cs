/*
 * Loads application data at startup and hands control to the main scene. Start registers this
 * object globally, keeps it alive across scene loads so appData stays available, and runs
 * LoadAppliData. LoadAppliData downloads a comma-separated text file, parses it into named
 * sections stored in appData and loads the Main scene. On a network error it counts the failure
 * instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace MyStalker {
    public class PreLaunchScript : MonoBehaviour {

        public Hashtable appData = new Hashtable();

        private int reconnectTry = 0;
        // Use this for initialization
        void Start() {
            G.PreLaunch = this;
            DontDestroyOnLoad(gameObject);
            StartCoroutine(LoadAppliData());
                
        }
        
        // Update is called once per frame
        void Update () {
            
        }


        public IEnumerator LoadAppliData () {
            string url = "http://appdata.example/mySt2/appliData/appliDataJapanese.txt";
            WWW www = new WWW(url);
            yield return www;
            // Each call makes one attempt. The first failure loads the Reconnect scene, the
            // seventh resets the count and quits, and other failures just end the coroutine;
            // reconnectTry carries over between calls.
            if (!string.IsNullOrEmpty(www.error)) {
                Debug.LogError("Network Error: " + www.error);
                reconnectTry += 1;
                if (reconnectTry == 7) {
                    reconnectTry = 0;
                    Application.Quit();
                    yield break;
                }
                if (reconnectTry == 1) {
                    Application.LoadLevel("Reconnect");
                }
                yield break;
            }
            string rawData = www.text;

            appData = ParseAppliData(rawData);

            Debug.LogError("Start Loading Main");
            Application.LoadLevel("Main");

            StartCoroutine(LoadIndicator());

            Behaviour reconnect = GetComponent("reconnect") as Behaviour; 
            reconnect.enabled = false;

        }

        private IEnumerator LoadIndicator() {
            Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.InversedLarge);
            Handheld.StartActivityIndicator();
            yield return new WaitForSeconds(0);

        }

        /// <summary>
        /// Items are split on commas with empty entries dropped. An item containing [label:Name]
        /// starts a section keyed by the text after the colon, and the untrimmed items up to the
        /// next header become that key's array. For example, a,[s:One],b,c,[s:Two],d gives One =
        /// {b, c} and Two = {d}, with a stored under the initial lastKey. Hashtable.Add throws on a
        /// repeated section name, and a header without a colon fails on the index.
        /// </summary>
        private Hashtable ParseAppliData (string rawData) {
            string[] arrData = rawData.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            int itemIndex = 0;
            int headerIndex = -1;
            string lastKey = string.Empty;
            Hashtable resultHash = new Hashtable();

            foreach (string item in arrData) {
                Match headerMatch = Regex.Match(item.Trim(), @"\[(.*?)\]");
                if (headerMatch.Success) {
                    if (headerIndex != itemIndex) {
                        List<string> sectionValues = new List<string>();
                        for (int i = (headerIndex + 1); i < itemIndex; i++) {
                            sectionValues.Add(arrData[i]);
                        }
                        resultHash.Add(lastKey, sectionValues.ToArray());
                        headerIndex = itemIndex;
                    }
                    string value = Regex.Match(item.Trim(), @"(?<=\[).+?(?=\])").Captures[0].Value;
                    lastKey = value.Split(':')[1].Trim();
                    Debug.Log(lastKey);
                }
                itemIndex += 1;
            }
            if (headerIndex != itemIndex) {
                List<string> sectionValues = new List<string>();
                for (int i = (headerIndex + 1); i < itemIndex; i++) {
                    sectionValues.Add(arrData[i]);
                }
                resultHash.Add(lastKey, sectionValues.ToArray());
                headerIndex = itemIndex;
            }
            return resultHash;
        }

    }
}
