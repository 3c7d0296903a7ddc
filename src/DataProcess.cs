/*
 * Saves player progress to one encrypted text file, and loads the role and translation tables from
 * CSV resources. SaveData rewrites the file with one DES-encrypted hex line per value, and each
 * plaintext starts with a two-digit tag. LoadData decrypts the file line by line and dispatches on
 * that tag into GameRoot's data and role list. SaveLearningData appends an extra play-count line.
 * LoadRoleCsv must fill the role list before LoadData runs, because saved role lines only update
 * roles already in that list. LoadMultiLang returns a key-to-text map for one language, rejoining
 * comma-split pieces that sit inside quotes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Text.RegularExpressions;

/// <summary>
/// 加载所有数据
/// </summary>
public class DataProcess
{
    /// <summary>
    /// The single save file under the app's persistent data folder, shared by SaveData, LoadData
    /// and SaveLearningData.
    /// </summary>
    private static string path = Application.persistentDataPath + "/log";
    /// <summary>
    /// Passed to both encrypt and decrypt. Its ASCII bytes become the DES key and IV, so it must
    /// give exactly eight bytes. Changing it makes every existing line fail to decrypt, and
    /// LoadData then skips those lines.
    /// </summary>
    private static string key = "CHANGEME";

    /// <summary>
    /// 存档
    /// </summary>
    public static void SaveData()
    {
        // The best values are raised before writing, so the file stores the top score and distance
        // rather than the latest run.
        if (GameRoot.instance.testData.meters > GameRoot.instance.testData.topMeter)
        {
            GameRoot.instance.testData.topMeter = GameRoot.instance.testData.meters;
        }
        if (GameRoot.instance.testData.totalScore > GameRoot.instance.testData.topScore)
        {
            GameRoot.instance.testData.topScore = GameRoot.instance.testData.totalScore;
        }
        // File.Delete does nothing when the file is missing, so the first save works. The file is
        // then written from scratch, which also drops lines appended by SaveLearningData.
        File.Delete(path);
        var fs = new FileInfo(path);
        var sw = fs.CreateText();
        // Each plaintext is a two-digit tag followed by the value's ToString text. Booleans become
        // True or False, which bool.Parse accepts on load.
        sw.WriteLine(DataSecurityEncrypt.DESEncrypt("00" + GameRoot.instance.testData.topScore, key));
        sw.WriteLine(DataSecurityEncrypt.DESEncrypt("01" + GameRoot.instance.testData.topMeter, key));
        sw.WriteLine(DataSecurityEncrypt.DESEncrypt("02" + GameRoot.instance.testData.coinNum, key));
        sw.WriteLine(DataSecurityEncrypt.DESEncrypt("03" + GameRoot.instance.testData.playedNum, key));
        sw.WriteLine(DataSecurityEncrypt.DESEncrypt("04" + GameRoot.instance.testData.purchaseAD, key));
        for (int i = 0; i < GameRoot.instance.roleList.Count; i++)
        {
            // Example: id 7 with enabled 1 and active 0 gives 0500710. LoadData reads the id from
            // offset 2 for three characters and the flags at offsets 5 and 6, so ids must fit in
            // three digits and each flag in one.
            sw.WriteLine(DataSecurityEncrypt.DESEncrypt("05" + String.Format("{0:D3}", GameRoot.instance.roleList[i].id) + GameRoot.instance.roleList[i].enabled + GameRoot.instance.roleList[i].active, key));
        }
        sw.WriteLine(DataSecurityEncrypt.DESEncrypt("06" + GameRoot.instance.testData.language, key));
        sw.WriteLine(DataSecurityEncrypt.DESEncrypt("07" + GameRoot.instance.testData.tipClickedBool, key));
        sw.Dispose();
        sw.Close();
    }

    /// <summary>
    /// 加载存档
    /// </summary>
    public static void LoadData()
    {
        if (Application.isEditor)
        {
            Debug.Log(path);
        }
        // With no save yet, every value keeps whatever it held before the call.
        if (!File.Exists(path))
        {
            return;
        }
        var fs = new FileInfo(path);
        var sr = fs.OpenText();
        while (!sr.EndOfStream)
        {
            // A line that does not decrypt or parse is skipped, and the rest still load.
            try
            {
                string content = DataSecurityEncrypt.DESDecrypt(sr.ReadLine(), key);
                // The tag selects the field. Tags without a case are ignored, and a repeated tag
                // overwrites the earlier value because lines are applied in file order.
                int caseFlag = int.Parse(content.Substring(0, 2));
                switch (caseFlag)
                {
                    case 0: GameRoot.instance.testData.topScore = int.Parse(content.Substring(2)); break;
                    case 1: GameRoot.instance.testData.topMeter = int.Parse(content.Substring(2)); break;
                    case 2: GameRoot.instance.testData.coinNum = int.Parse(content.Substring(2)); break;
                    case 3: GameRoot.instance.testData.playedNum = int.Parse(content.Substring(2)); break;
                    case 4: GameRoot.instance.testData.purchaseAD = bool.Parse(content.Substring(2)); break;
                    case 5:
                        // Saved lines for ids not in the role list change nothing, and that state
                        // is gone after the next SaveData.
                        int id = int.Parse(content.Substring(2, 3));
                        for (int i = 0; i < GameRoot.instance.roleList.Count; i++)
                        {
                            if (GameRoot.instance.roleList[i].id == id)
                            {
                                GameRoot.instance.roleList[i].enabled = byte.Parse(content.Substring(5, 1));
                                GameRoot.instance.roleList[i].active = byte.Parse(content.Substring(6, 1));
                            }
                        }
                        break;
                    case 6: GameRoot.instance.testData.language = int.Parse(content.Substring(2)); break;
                    case 7: GameRoot.instance.testData.tipClickedBool = bool.Parse(content.Substring(2)); break;
                    default: break;
                }
            }
            catch (Exception)
            {
            }
        }
        sr.Close();
        sr.Dispose();
    }

    //保存已玩经过静态数据
    public static void SaveLearningData()
    {
        // Appended to the save: LoadData reads the lines in order, so this play count wins.
        var fs = new FileInfo(path);
        // AppendText creates the file if it is missing. The line uses the same tag as SaveData's
        // play-count line.
        var sw = fs.AppendText();
        sw.WriteLine(DataSecurityEncrypt.DESEncrypt("03" + GameRoot.instance.testData.playedNum, key));
        sw.Dispose();
        sw.Close();
    }

    /// <summary>
    /// 加载角色.csv
    /// </summary>
    public static void LoadRoleCsv()
    {
        string path = "CSV/Role";
        // Resources.Load returns null for a missing asset, so the .text access throws in that
        // case.
        string content = Resources.Load<TextAsset>(path).text;
        string[] lines;
        string[] singles;
        Dictionary<byte, string> titleDict = new Dictionary<byte, string>();  // 标题内容列表
        RoleData role;

        // Trailing line breaks are trimmed first so no empty last row appears, and rows are then
        // split on carriage return only.
        lines = content.TrimEnd('\r', '\n').Split('\r');

        for (int i = 0; i < lines.Length; i++)
        {
            singles = lines[i].Split(',');
            // The header row maps each column index to its title, so columns may come in any order
            // and columns with other titles are ignored.
            if (i == 0)
            {

                for (byte j = 0; j < singles.Length; j++)
                {
                    titleDict.Add(j, singles[j]);
                }
            }
            else    // 其他行
            {
                role = new RoleData();

                // A row with more fields than the header throws KeyNotFoundException from
                // titleDict. A row with fewer fields leaves the missing fields unset.
                for (byte j = 0; j < singles.Length; j++)
                {
                    switch (titleDict[j])
                    {
                        case "id": role.id = int.Parse(singles[j]); break;
                        case "name": role.name = singles[j]; break;
                        case "usable": role.usable = byte.Parse(singles[j]); break;
                        case "price": role.price = int.Parse(singles[j]); break;
                        default: break;
                    }
                }

                // Example: with header id,name,usable,price, the row 3,Cat,1,100 yields a role
                // with id 3 and price 100, and the role is kept. A usable value other than 1 drops
                // the row.
                if (role.usable == 1)
                {
                    GameRoot.instance.roleList.Add(role);
                }
            }
        }
    }

    /// <summary>
    /// 加载语言.csv
    /// </summary>
    public static Dictionary<string, string> LoadMultiLang(SystemLanguage language)
    {
        //regexMarks 正则表达式判断引号未闭合的CSV字段
        Dictionary<string, string> dict = new Dictionary<string, string>();
        // Matches a piece with an odd number of double quotes. After the split on commas, such a
        // piece is where a quoted value opens or closes.
        Regex regexMarks = new Regex("^[^\"]*(?:\"[^\"]*\"[^\"]*)*\"[^\"]*$");
        string path = "CSV/Multilanguage";
        string content = Resources.Load<TextAsset>(path).text;
        string[] lines;
        string[] singles;
        // Both columns stay 0 when the header lacks them, so a language with no column reads the
        // first column as its text.
        int languageNoField = 0;  // 语种所在的列
        int keyNoField = 0;  // 关键词所在的列
        byte keepMarksTime = 0; //保存分割次数，3次则分割完毕

        // Rows are split on line feed. A carriage return left at the end of a field is removed
        // from the key by Trim, but it stays in other fields.
        lines = content.TrimEnd('\r', '\n').Split('\n');

        for (int i = 0; i < lines.Length; i++)
        {
            singles = lines[i].Split(',');
            if (i == 0)
            {
                // 判断语种在哪一列
                for (int j = 0; j < singles.Length; j++)
                {
                    // Each header code is checked against the requested language, and the last
                    // matching column wins. IDS marks the key column whatever the language is.
                    switch (singles[j].Trim())
                    {
                        case "EN":
                            if (language == SystemLanguage.English)
                            {
                                languageNoField = j;
                            }
                            break;
                        case "HANS":
                            if (language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified)
                            {
                                languageNoField = j;
                            }
                            break;
                        case "JP":
                            if (language == SystemLanguage.Japanese)
                            {
                                languageNoField = j;
                            }
                            break;
                        case "KR":
                            if (language == SystemLanguage.Korean)
                            {
                                languageNoField = j;
                            }
                            break;
                        case "HANT":
                            if (language == SystemLanguage.ChineseTraditional)
                            {
                                languageNoField = j;
                            }
                            break;
                        case "RU":
                            if (language == SystemLanguage.Russian)
                            {
                                languageNoField = j;
                            }
                            break;
                        case "TH":
                            if (language == SystemLanguage.Thai)
                            {
                                languageNoField = j;
                            }
                            break;
                        case "DE":
                            if (language == SystemLanguage.German)
                            {
                                languageNoField = j;
                            }
                            break;
                        case "IT":
                            if (language == SystemLanguage.Italian)
                            {
                                languageNoField = j;
                            }
                            break;
                        case "FR":
                            if (language == SystemLanguage.French)
                            {
                                languageNoField = j;
                            }
                            break;
                        case "PT":
                            if (language == SystemLanguage.Portuguese)
                            {
                                languageNoField = j;
                            }
                            break;
                        case "SP":
                            if (language == SystemLanguage.Spanish)
                            {
                                languageNoField = j;
                            }
                            break;
                        case "TR":
                            if (language == SystemLanguage.Turkish)
                            {
                                languageNoField = j;
                            }
                            break;
                        case "AR":
                            if (language == SystemLanguage.Arabic)
                            {
                                languageNoField = j;
                            }
                            break;
                        case "IDS":
                            keyNoField = j;
                            break;
                        default:
                            break;
                    }
                }
            }
            else    // 其他行
            {
                // 根据语种，获得关键词对应字段(全部字段)
                List<string> multiLanguageContentList = new List<string>();
                // Fields are rebuilt from the comma split. keepMarksTime is 0 outside a quoted
                // value and counts pieces while inside one. Example: for k1,"Hello, world",x the
                // piece "Hello has one quote, so it is added and opens the value with count 1. The
                // piece world" then closes it by being appended with a comma, resetting the count
                // to 0. Finally x is added as a new field. The quotes stay in the text.
                for (int j = 0; j < singles.Length; j++)
                {
                    //关键词
                    if (regexMarks.IsMatch(singles[j]))
                    {
                        if (singles[j].StartsWith("\"") && !singles[j].StartsWith("\"\"") && !singles[j].StartsWith("\"\"\""))
                        {
                            multiLanguageContentList.Add(singles[j]);
                            keepMarksTime++;
                        }
                        else if ((singles[j].EndsWith("\"") || singles[j].EndsWith(string.Empty)) && !singles[j].EndsWith("\"\"") && !singles[j].EndsWith("\"\"\""))
                        {
                            multiLanguageContentList[multiLanguageContentList.Count - 1] += "," + singles[j];
                            keepMarksTime = 0;
                        }
                        else
                        {
                            multiLanguageContentList[multiLanguageContentList.Count - 1] += "," + singles[j];
                            keepMarksTime++;
                        }
                    }
                    else if (keepMarksTime == 0)
                    {
                        // A piece with an even number of quotes, when no quoted value is open,
                        // starts a new field.
                        multiLanguageContentList.Add(singles[j]);
                    }
                    else
                    {
                        // Inside an open quoted value, the comma belonged to the text, so the
                        // plain piece is rejoined to the current field.
                        multiLanguageContentList[multiLanguageContentList.Count - 1] += "," + singles[j];
                        keepMarksTime++;
                    }
                }
                // Turns the two characters backslash and n into a real line break, in the chosen
                // language's text only.
                multiLanguageContentList[languageNoField] = multiLanguageContentList[languageNoField].Replace("\\n", "\n");
                // Keys are trimmed and values are not. A repeated key throws from Dictionary.Add.
                // A row with too few rebuilt fields for either column throws from the index.
                dict.Add(multiLanguageContentList[keyNoField].Trim(), multiLanguageContentList[languageNoField]);
            }
        }

        return dict;
    }
}
