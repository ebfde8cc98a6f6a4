/*
 * Singleton key–value save store on an OOFormArray table. Each key is a row holding its name in
 * column 0 and its value in the "Value" column. InitSaveFile must run before any Get or Set,
 * because mSaveArray starts null. It loads the saved file, or seeds from a resource table, and
 * writes the result back. With encryption, the file holds Base64 ciphertext whose MD5 is kept in
 * PlayerPrefs under "MD5"; a mismatch resets the data to the resource table. Set methods change
 * memory only until Save is called.
 */
using UnityEngine;
using System.IO;

public class OOFormSaver
{
    public OOFormArray mSaveArray;
    bool shouldEncrypt = true;

    public string columnName = "Value";


    static OOFormSaver mInstance = null;
    public static OOFormSaver Instance
    {
        get 
        {
            if(mInstance == null)
            {
                mInstance = new OOFormSaver();

            }
            return mInstance;
        }
    }

    public string savePath
    {
        get
        {
			// Mobile players use persistentDataPath and every other platform uses dataPath.
			string strSavePath=string.Empty;
			RuntimePlatform tmpPlatForm = Application.platform;
			if (tmpPlatForm == RuntimePlatform.IPhonePlayer)
			{
				strSavePath = Application.persistentDataPath;
			}
			else if (tmpPlatForm == RuntimePlatform.Android)
			{
				strSavePath = Application.persistentDataPath;
			}
			else
			{
				strSavePath = Application.dataPath;
			}
			return strSavePath;
        }

    }

    public void InitSaveFile(string saveName,string initSave)
    {

        // The name is appended without a separator, so saveName must carry its own leading slash,
        // as in "/save.txt".
        string filePath = (savePath + saveName);
        if (File.Exists(filePath))
        {
            ReadFromFile(saveName,initSave);

        }
        else
        {
            ReadFromResource(initSave);
        }
        // Saving even freshly seeded data means that after the first run both the file and its
        // stored hash exist.
        Save(saveName);

    }

   


    public void SetInt(string intKey, int intValue)
    {
        // Unknown keys get a new last row. The key is written into column 0 of row mRowCount - 1
        // and registered in mRowDic, so the by-key write below, and later GetRow calls, can find
        // it. The other Set methods follow the same steps.
        if (mSaveArray.GetRow(intKey) == -1)
        {
            mSaveArray.InsertRow(mSaveArray.mRowCount);
            mSaveArray.SetString(intKey, 0, mSaveArray.mRowCount - 1);

            mSaveArray.mRowDic[intKey] = mSaveArray.mRowCount - 1;
        }
        mSaveArray.SetInt(intValue, columnName, intKey);

    }

    public int GetInt(string intKey, int intDefault)
    {
        // A key never set returns the caller's default; the Get methods for other types follow the
        // same rule.
        if (mSaveArray.GetRow(intKey) != -1)
        {            
            return mSaveArray.GetInt(columnName, intKey);          
        }
        return intDefault;
    }

    public void SetBool(string boolKey, bool boolValue)
    {
        if (mSaveArray.GetRow(boolKey) == -1)
        {
            mSaveArray.InsertRow(mSaveArray.mRowCount);
            mSaveArray.SetString(boolKey, 0, mSaveArray.mRowCount - 1);

            mSaveArray.mRowDic[boolKey] = mSaveArray.mRowCount - 1;
        }
        mSaveArray.SetBool(boolValue, columnName, boolKey);

    }

    public bool GetBool(string boolKey, bool boolDefault)
    {
        if (mSaveArray.GetRow(boolKey) != -1)
        {

            return mSaveArray.GetBool(columnName, boolKey);

        }
        return boolDefault;
    }

    public void SetFloat(string floatKey, float floatValue)
    {
        if (mSaveArray.GetRow(floatKey) == -1)
        {
            mSaveArray.InsertRow(mSaveArray.mRowCount);
            mSaveArray.SetString(floatKey, 0, mSaveArray.mRowCount - 1);

            mSaveArray.mRowDic[floatKey] = mSaveArray.mRowCount - 1;
        }
        mSaveArray.SetFloat(floatValue, columnName, floatKey);

    }

    public float GetFloat(string floatKey, float floatDefult)
    {

        if (mSaveArray.GetRow(floatKey) != -1)
        {

            return mSaveArray.GetFloat(columnName, floatKey);

        }
        return floatDefult;
    }

    public void SetString(string stringKey, string stringValue)
    {
        if (mSaveArray.GetRow(stringKey) == -1)
        {
            mSaveArray.InsertRow(mSaveArray.mRowCount);
            mSaveArray.SetString(stringKey, 0, mSaveArray.mRowCount - 1);

            mSaveArray.mRowDic[stringKey] = mSaveArray.mRowCount - 1;
        }
        mSaveArray.SetString(stringValue, columnName, stringKey);

    }

    public string GetString(string stringKey, string stringDefult)
    {

        if (mSaveArray.GetRow(stringKey) != -1)
        {

            return mSaveArray.GetString(columnName, stringKey);

        }
        return stringDefult;
    }




    void ReadFromResource(string formName)
    {
        mSaveArray = OOFormArray.ReadFromResources(formName);
    }

    void ReadFromFile(string saveName,string initSave)
    {

        if (shouldEncrypt)
        {
            string json = OOFormTools.ReadFileText(savePath + saveName);
            string md5 = DeHack.MD5(json);

            // The hash covers the ciphertext as read from disk, so an edited file or cleared
            // PlayerPrefs, which gives an empty stored hash, fails the check.
            if (md5 == PlayerPrefs.GetString("MD5"))
            {
                string saveStr = DeHack.Decrypt(json);
                mSaveArray = OOFormArray.GetForm(saveStr);

            }
            else
            {
                // On a failed check the saved data is dropped, replaced by the initial resource
                // table and rewritten with a fresh hash.
                ReadFromResource(initSave);
                Save(saveName);
            }

        }

        else
        {
            mSaveArray = OOFormArray.ReadFromFile(savePath + saveName);
        }

     
    }

    public void Save(string fileName)
    {
        if (shouldEncrypt)
        {
            // The table text is encrypted first and the MD5 of the Base64 ciphertext is stored,
            // which is exactly what ReadFromFile recomputes.
            string saveArrtyStr = DeHack.Encrypt(mSaveArray.ToString());
            string md5 = DeHack.MD5(saveArrtyStr);
            PlayerPrefs.SetString("MD5", md5);

            OOFormTools.WriteFileText((savePath + fileName), saveArrtyStr);
        }
        else
        {
            // Plain saves clear any stored hash, since the file written here is not ciphertext.
            if (PlayerPrefs.HasKey("MD5"))
            {
                PlayerPrefs.DeleteKey("MD5");
            }

            OOFormTools.WriteFileText((savePath + fileName), mSaveArray.ToString());
        }
    }




}
