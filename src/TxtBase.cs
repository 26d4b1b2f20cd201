/*
 * Serves localized text through per-language components on the same GameObject, plus a small
 * built-in table of save-slot and loading strings. The codes "rus", "eng", "deu" and "fra" select
 * a component. When no code is passed, the value stored in PlayerPrefs under "game_language" is
 * used, defaulting to "eng". Init fetches and initializes the chosen component, falling back to
 * English and rewriting the stored preference when that component is missing. GetText resolves the
 * language and forwards to that component, fetching it lazily if Init has not run. GetMaxPartition
 * and GetMaxIndex read only the cached fields, so Init or GetText for that language must come
 * first.
 */
using UnityEngine;

public class TxtBase : MonoBehaviour {
    /// <summary>
    /// Cached language components, each set by Init or on first use in GetText; a field stays null
    /// if its component is absent from the GameObject.
    /// </summary>
    private TxtLocalENG txt_local_eng;
    private TxtLocalDEU txt_local_deu;
    private TxtLocalFRA txt_local_fra;
    private TxtLocalRUS txt_local_rus;

    /// <summary>
    /// Row count of strTextAll, one row per language slot; only rows 0 to 3 receive text in Start.
    /// </summary>
    private int nLngPartForHeadArr  = 7;      
    /// <summary>
    /// Column count of strTextAll and the upper bound for n_index in GetSlotText, though only
    /// columns 0 to 7 hold text.
    /// </summary>
    private int nLngIndexForHeadArr = 100;    
    /// <summary>
    /// The literal sizes must match the two bounds above, because the loops and the bounds check
    /// read those fields rather than the array's own lengths.
    /// </summary>
    private string[,] strTextAll = new string[7,100];
    /// <summary>
    /// Clears every cell to an empty string first, so unfilled cells return string.Empty instead of
    /// null; before Start runs, every cell is null.
    /// </summary>
    private void Start(){
        // initialization
        for (int i = 0; i < nLngPartForHeadArr; i++) {
            for (int j = 0; j < nLngIndexForHeadArr; j++) {
                strTextAll[i,j] = string.Empty;
            }
        }

        // ===================== RUSSIAN
        strTextAll[0,0] = "Слот I";
        strTextAll[0,1] = "Слот II";
        strTextAll[0,2] = "Слот III";
        strTextAll[0,3] = "Новая игра.";
        strTextAll[0,4] = "Хотите удалить сохранение?";
        strTextAll[0,5] = "ЗАГРУЗКА...";
        strTextAll[0,6] = "Не удалось загрузить файл расширения,\nпереустановите игру.";
        strTextAll[0,7] = "Закачка файла расширения...";
  
        // ===================== ENGLISH
        strTextAll[1,0] = "Slot I";
        strTextAll[1,1] = "Slot II";
        strTextAll[1,2] = "Slot III";
        strTextAll[1,3] = "New game.";
        strTextAll[1,4] = "Delete Slot?";
        strTextAll[1,5] = "LOADING...";
        strTextAll[1,6] = "Could not load file extension,\nreinstall the game.";
        strTextAll[1,7] = "Downloading file extension";

        // ===================== GERMAN
        strTextAll[2,0] = "Слот I";
        strTextAll[2,1] = "Слот II";
        strTextAll[2,2] = "Слот III";
        strTextAll[2,3] = "Новая игра.";
        strTextAll[2,4] = "Хотите удалить сохранение?";
        strTextAll[2,5] = "ЗАГРУЗКА...";
        strTextAll[2,6] = "Не удалось загрузить файл расширения,\nпереустановите игру.";
        strTextAll[2,7] = "Закачка файла расширения...";

        // ===================== FRANCE
        strTextAll[3,0] = "Слот I";
        strTextAll[3,1] = "Слот II";
        strTextAll[3,2] = "Слот III";
        strTextAll[3,3] = "Новая игра.";
        strTextAll[3,4] = "Хотите удалить сохранение?";
        strTextAll[3,5] = "ЗАГРУЗКА...";
        strTextAll[3,6] = "Не удалось загрузить файл расширения,\nпереустановите игру.";
        strTextAll[3,7] = "Закачка файла расширения...";
    }

    /// <summary>
    /// Maps the code to a row of strTextAll; an unknown or default code leaves the row at -1, which
    /// the bounds check rejects. For example, ("eng", 5) reads row 1, column 5, while ("eng", 100)
    /// or ("xyz", 0) returns string.Empty.
    /// </summary>
    public string GetSlotText(string str_language = "none", int n_index = -1){
        int n_lngInternal = -1;
        if(str_language == "rus"){
           n_lngInternal = 0;
        } else if(str_language == "eng"){
           n_lngInternal = 1;
        } else if(str_language == "deu"){
           n_lngInternal = 2;
        } else if(str_language == "fra"){
           n_lngInternal = 3;
        }

        if((n_lngInternal >= 0) && (n_lngInternal < nLngPartForHeadArr) && (n_index >= 0) && (n_index < nLngIndexForHeadArr)){
            return strTextAll[n_lngInternal,n_index];
        } else {
            return string.Empty;
        }
    }

    /// <summary>
    /// Only these four codes do anything; any other value leaves every cached field untouched.
    /// </summary>
    public void Init(string str_lng = "eng"){
        if(str_lng == "rus"){
           // If the Russian component is missing, logs an error, switches to English and saves
           // "eng" as the game language, so later GetText calls with no code resolve to English.
           txt_local_rus = GetComponent<TxtLocalRUS>();
           if(txt_local_rus == null){
               Debug.LogError("TxtBase - error loading language");
               txt_local_eng = GetComponent<TxtLocalENG>(); 
               if(txt_local_eng != null){
                   PlayerPrefs.SetString("game_language","eng");
                   txt_local_eng.Init(); 
               }
           } else {
               txt_local_rus.Init();      
           }
        }
        // English has no fallback: a missing component is only logged and nothing is initialized.
        if(str_lng == "eng"){
           txt_local_eng = GetComponent<TxtLocalENG>(); 
           if(txt_local_eng == null){
               Debug.LogError("TxtBase - error loading language");
           } else {
               txt_local_eng.Init();
           }
        }
        // German here and French below use the same fallback to English as Russian.
        if(str_lng == "deu"){
           txt_local_deu = GetComponent<TxtLocalDEU>();
           if(txt_local_deu == null){
               Debug.LogError("TxtBase - error loading language");
               txt_local_eng = GetComponent<TxtLocalENG>(); 
               if(txt_local_eng != null){
                   PlayerPrefs.SetString("game_language","eng");
                   txt_local_eng.Init(); 
               }
           } else {
               txt_local_deu.Init();      
           }           
        }
        if(str_lng == "fra"){
           txt_local_fra = GetComponent<TxtLocalFRA>();
           if(txt_local_fra == null){
               Debug.LogError("TxtBase - error loading language");
               txt_local_eng = GetComponent<TxtLocalENG>(); 
               if(txt_local_eng != null){
                   PlayerPrefs.SetString("game_language","eng");
                   txt_local_eng.Init(); 
               }
           } else {
               txt_local_fra.Init();      
           }            
        }        
    }

    /// <summary>
    /// Returns string.Empty for an unknown code or a missing component; otherwise passes partition
    /// and index unchanged, so any range checking is left to the language component.
    /// </summary>
    public string GetText(int partition, int index, string str_lng = "none"){     
        string str_curLng = string.Empty; 
        if(str_lng == "none"){
            // The stored preference is used only when no explicit code is passed, and "eng" is
            // returned when the key is unset.
            str_curLng = PlayerPrefs.GetString("game_language","eng");
        } else {
            str_curLng = str_lng;
        }

        if(str_curLng == "rus"){
           if(txt_local_rus != null){
            return txt_local_rus.GetText(partition,index);
           } else {
               // The lazy lookup lets GetText work even if Init was never called for this
               // language, and the component stays cached for later calls.
               txt_local_rus = GetComponent<TxtLocalRUS>();            
               if(txt_local_rus != null){
                   return txt_local_rus.GetText(partition,index);
               } else {
                   return string.Empty;     
               }
           }
        } else if(str_curLng == "eng"){
           if(txt_local_eng != null){
            return txt_local_eng.GetText(partition,index);
           } else {
               txt_local_eng = GetComponent<TxtLocalENG>();            
               if(txt_local_eng != null){
                   return txt_local_eng.GetText(partition,index);
               } else {
                   return string.Empty;     
               }
           }
        } else if(str_curLng == "deu"){
           if(txt_local_deu != null){
            return txt_local_deu.GetText(partition,index);
           } else {
               txt_local_deu = GetComponent<TxtLocalDEU>();            
               if(txt_local_deu != null){
                   return txt_local_deu.GetText(partition,index);
               } else {
                   return string.Empty;     
               }
           }            
        } else if(str_curLng == "fra"){
           if(txt_local_fra != null){
            return txt_local_fra.GetText(partition,index);
           } else {
               txt_local_fra = GetComponent<TxtLocalFRA>();            
               if(txt_local_fra != null){
                   return txt_local_fra.GetText(partition,index);
               } else {
                   return string.Empty;     
               }
           }            
        } else {
            return string.Empty;
        }
    }
    
    /// <summary>
    /// Unknown codes return 0; known codes call the cached field directly, so Init or a GetText
    /// call for that language must have set it first.
    /// </summary>
    public int GetMaxPartition(string str_lng = "none"){
        string str_curLng = string.Empty; 
        if(str_lng == "none"){
            str_curLng = PlayerPrefs.GetString("game_language","eng");
        } else {
            str_curLng = str_lng;
        }
     
        
        if(str_curLng == "rus"){
            return txt_local_rus.GetMaxPartition();
        } else if(str_curLng == "eng"){
            return txt_local_eng.GetMaxPartition();
        } else if(str_curLng == "deu"){
            return txt_local_deu.GetMaxPartition();
        } else if(str_curLng == "fra"){
            return txt_local_fra.GetMaxPartition();
        } else {
            return 0;
        }
    }
    
    /// <summary>
    /// Resolves the language the same way as GetMaxPartition, then passes partition through to that
    /// language's component.
    /// </summary>
    public int GetMaxIndex(int partition, string str_lng = "none"){
        string str_curLng = string.Empty; 
         if(str_lng == "none"){
            str_curLng = PlayerPrefs.GetString("game_language","eng");
        } else {
            str_curLng = str_lng;
        }
        
        if(str_curLng == "rus"){
            return txt_local_rus.GetMaxIndex(partition);
        } else if(str_curLng == "eng"){
            return txt_local_eng.GetMaxIndex(partition);
        } else if(str_curLng == "deu"){
            return txt_local_deu.GetMaxIndex(partition);
        } else if(str_curLng == "fra"){
            return txt_local_fra.GetMaxIndex(partition);
        } else {
            return 0;
        }
    }
}
