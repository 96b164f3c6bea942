/*
 * Static helpers shared across the app: a lazily seeded random source, a single reused
 * StringBuilder, chip and comma number formatting, timestamp parsing, file save, load and delete
 * under platform-specific folders, centered crop rectangles for UI images, enum, network and
 * hardware queries, and checks that a delegate's target still exists. Most members are independent
 * of each other. Shared state lives in static fields created on first use, so the random
 * generator, StringBuilder, empty texture and hardware-spec dictionary are each built once and
 * then returned to every caller. The three binary-file methods rebuild the same root path, so a
 * file saved under a name is loaded or deleted by passing that same name.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;

public sealed class AppUtilities {
    /// <summary>
    /// Filled from the crypto provider once; only its first four bytes become the seed.
    /// </summary>
    private static byte[] arrayRandomSeedValue = new byte[100];
    /// <summary>
    /// Created on the first random request and reused afterward, so one sequence serves every
    /// caller.
    /// </summary>
    private static System.Random appRandom = null;
    private static RNGCryptoServiceProvider cashedRng_ = null;
    private static StringBuilder cashedStringBuilder_ = null;

    private static Texture2D emptyTexture_ = null;

    private static Dictionary<string, string> dicHardwareSpec_ = new Dictionary<string, string>();

    /// <summary>
    /// Lazily creates one provider and hands the same instance back on each access.
    /// </summary>
    private static RNGCryptoServiceProvider rng {
        get {
            if(null == cashedRng_){
                cashedRng_ = new System.Security.Cryptography.RNGCryptoServiceProvider();
            }

            return cashedRng_;
        }
    }

    /// <summary>
    /// Seeds once, since later calls see appRandom already set and do nothing. The seed is the
    /// first four random bytes read as an int, so separate runs get different sequences.
    /// </summary>
    private static void InitializeAppRandom_() {
        if(null == appRandom) {
            rng.GetBytes(arrayRandomSeedValue);
            appRandom = new System.Random(BitConverter.ToInt32(arrayRandomSeedValue, 0));
        }
    }

    /// <summary>
    /// Returns a value in [_minValue, _maxValue), with the upper bound excluded as in
    /// System.Random.Next; e.g. (1, 7) yields 1 to 6. Equal bounds return that value without
    /// creating the generator. A minimum above the maximum makes Next throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static int GetRandomNumber(int _minValue, int _maxValue) {
        if(_minValue == _maxValue) {
            return _minValue;
        } else if(null == appRandom) {
            InitializeAppRandom_();
        }

        if(null == appRandom) {
            throw new ArgumentNullException();
        }

        return appRandom.Next(_minValue, _maxValue);
    }

    /// <summary>
    /// Returns a value in [0, _maxValue), and zero gives 0. Inputs above int.MaxValue are capped,
    /// so the range then becomes [0, int.MaxValue).
    /// </summary>
    public static int GetRandomNumber(uint _maxValue) {
        if(null == appRandom) {
            InitializeAppRandom_();
        }

        if(null == appRandom) {
            throw new ArgumentNullException();
        }

        if(int.MaxValue < _maxValue) {
            return appRandom.Next(int.MaxValue);
        } else {
            return appRandom.Next((int)_maxValue);
        }
    }

    /// <summary>
    /// One 4096-capacity builder shared by the whole app; any user of it sees, and may clear, what
    /// other callers left in it.
    /// </summary>
    public static StringBuilder stringBuilder {
        get {
            if(null == cashedStringBuilder_) {
                cashedStringBuilder_ = new StringBuilder(4096);
            }

            return cashedStringBuilder_;
        }
    }

    /// <summary>
    /// Concatenates the arguments in order through the shared builder. Null elements add nothing,
    /// and a null array returns an empty string. The builder is cleared first, so text a caller
    /// staged in stringBuilder before this call is discarded.
    /// </summary>
    public static string GetWholeString(params string[] _values) {
        if(null == _values) {
            return string.Empty;
        }

        stringBuilder.Remove(0, stringBuilder.Length);
        for(int i = 0, max =_values.Length ; i < max ; ++i) {
            stringBuilder.Append(_values[i]);
        }
        
        return stringBuilder.ToString();
    }

    public static void ResetStringBuilder() {
        stringBuilder.Remove(0, stringBuilder.Length);
    }

    /// <summary>
    /// Shortens a chip amount to at most three significant digits plus a unit, truncating rather
    /// than rounding. Magnitudes under 1000 are returned as is; e.g. 999 gives "999" and -1500
    /// gives "-1.5K".
    /// </summary>
    public static string GetDisplayChip(long _chip, bool _showDecimalPlace = true) {
        if(1000 > _chip && -1000 < _chip) {
            return _chip.ToString();
        }

        bool isNegative = false;
        if(0 > _chip) {
            isNegative = true;
            _chip *=-1;
        }

        // Formats the absolute value with thousands grouping, e.g. 1234567 becomes "1,234,567", so
        // every group after the first has three digits and the first has one to three.
        string num = _chip.ToString("#,###", System.Globalization.CultureInfo.InvariantCulture);
        // The invariant culture always groups with a comma, which the split on "," relies on.
        string[] splitList = num.Split(new string[] {","}, StringSplitOptions.None);

        // The number of groups picks the unit: two give K, three M, four B and five T.
        string unit = "K";
        if(5 == splitList.Length) {
            unit = "T";
        } else if(4 == splitList.Length) {
            unit = "B";
        } else if(3 == splitList.Length) {
            unit = "M";
        }

        string unit_numStr = string.Empty;


        // A one-digit lead shows up to two decimals taken from the next group, with trailing zeros
        // dropped: 1,234,567 gives "1.23M", 1,200,000 gives "1.2M" and 1,005,000 gives "1M". Later
        // digits are discarded, so 1,239 gives "1.23K".
        if(1 == splitList[0].Length) {
            if(true == _showDecimalPlace) {
                //000 0xx
                if(true == splitList[1].Substring(0, 2).Equals("00")) {
                    unit_numStr = string.Format("{0}{1}", splitList[0], unit);
                } else {
                    //1.2M
                    if(true == splitList[1].Substring(1, 1).Equals("0")) { //"XXX 100"
                       unit_numStr = string.Format("{0}.{1}{2}", splitList[0], splitList[1].Substring(0, 1), unit);
                    } 
                    //1.23M
                    else {
                        unit_numStr = string.Format("{0}.{1}{2}", splitList[0], splitList[1].Substring(0, 2), unit);
                    }
                }
            } else {
                unit_numStr = string.Format("{0}{1}", splitList[0], unit);
            }
        } else if(2 == splitList[0].Length) {
            if(true == _showDecimalPlace) {
                //0 x
                if(true == splitList[1].Substring(0, 1).Equals("0")) {
                    unit_numStr = string.Format("{0}{1}", splitList[0], unit);
                } else {
                    //e.g. 11 100 000 -> 11.1M
                    unit_numStr = string.Format("{0}.{1}{2}", splitList[0], splitList[1].Substring(0, 1), unit);
                }
            } else {
                unit_numStr = string.Format("{0}{1}", splitList[0], unit);
            }
        } else if(3 == splitList[0].Length) {
            unit_numStr = string.Format("{0}{1}", splitList[0], unit);
        }

        // The sign was removed above so the digit groups split cleanly; it is put back in front of
        // the unit string here.
        if(true == isNegative) {
            return string.Format("-{0}", unit_numStr);
        }

        return unit_numStr;
    }

    /// <summary>
    /// Values up to 999, including every negative value, print without grouping. Larger ones use
    /// the current culture's group separator, e.g. 1234567 gives "1,234,567" where that separator
    /// is a comma.
    /// </summary>
    public static string GetCommaNumber(int _num) {
        if(999 < _num) {
            return string.Format("{0:#,###}", _num);
        } else {
            return string.Format("{0}", _num);
        }
    }

    /// <summary>
    /// Same rule as the int overload, applied to long values.
    /// </summary>
    public static string GetCommaNumber(long _num) {
        if(999 < _num) {
            return string.Format("{0:#,###}", _num);
        } else {
            return string.Format("{0}", _num);
        }
    }

    /// <summary>
    /// Ignores case and surrounding whitespace, so " Yes " and "T" give true. Any other text,
    /// including "false" or an empty string, gives false. A null argument throws because Trim is
    /// called on it.
    /// </summary>
    public static bool ConvertStringToBool(string _str) {
        _str = _str.Trim().ToLower();
        if(_str == "true" || _str == "ok" || _str == "yes" || _str == "1" || _str == "t" || _str == "y") {
            return true;
        } else {
            return false;
        }
    }

    // surrogate pair
    public static string ExceptSurrogatePairString(string _targetString) {
        // Removes every character stored as a surrogate pair (code points outside the Basic
        // Multilingual Plane) and keeps all others in order; e.g. 'a', one such character, then
        // 'b' becomes "ab". Lone surrogates are kept, because IsSurrogatePair is false for them.
        if(string.IsNullOrEmpty(_targetString)) {
            return string.Empty;
        }
            
        int index = 0;
        string except = string.Empty;
        while(index < _targetString.Length) {
            if(true == char.IsSurrogatePair(_targetString, index)) {
                index +=2;
            } else {
                except = string.Format("{0}{1}", except, _targetString.Substring(index, 1));
                index++; 
            }
        }

        return except;
    }


    /// <summary>
    /// Reads a 14-digit number laid out as yyyyMMddHHmmss, treats it as UTC and returns local time;
    /// ToLocalTime assumes UTC because ParseExact yields an unspecified Kind. A number in any other
    /// layout is logged, and the current UTC time is returned unconverted instead.
    /// </summary>
    public static DateTime ConvertUTCtoInvariantCulture(long utcDateTime) {
        DateTime returnDateTime = DateTime.UtcNow;

        try {
            returnDateTime = DateTime.ParseExact(utcDateTime.ToString(), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture).ToLocalTime();
        } catch(FormatException) {
            GOSLog.LogError(string.Format("{0} is not in the correct format.", utcDateTime));
        }

        return returnDateTime;
    }

    /// <summary>
    /// Parses the same 14-digit layout but returns the wall-clock value as parsed, with no
    /// conversion to local time. On a format error it logs and returns the current UTC time.
    /// </summary>
    public static DateTime ConvertUTCtoCurrentCulture(long utcDateTime) {
        DateTime returnDateTime = DateTime.UtcNow;

        try {
            returnDateTime = DateTime.ParseExact(utcDateTime.ToString(), "yyyyMMddHHmmss", System.Globalization.CultureInfo.CurrentCulture);
        } catch(FormatException) {
            GOSLog.LogError(string.Format("{0} is not in the correct format.", utcDateTime));
        }

        return returnDateTime;
    }


    /// <summary>
    /// The invariant culture keeps the digits and separators fixed whatever the device locale is.
    /// </summary>
    public static string ConverTimeToStringShortType(DateTime dateTime) {
        return dateTime.ToString("yyyy.MM.dd HH:mm", System.Globalization.CultureInfo.InvariantCulture);
    }

    public static string ConverTimeToString(DateTime dateTime) {
        return dateTime.ToString("yyyy-MM-dd HH:mm", System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Converts the packed UTC number to local time and then formats it, so a malformed number ends
    /// up formatting the current UTC time.
    /// </summary>
    public static string ConverTimeToString(long utcDateTime) {
        DateTime dateTime = ConvertUTCtoInvariantCulture(utcDateTime);
        return ConverTimeToString(dateTime);
    }

    /// <summary>
    /// Builds a path next to the app's data folders rather than inside them. On iOS the last five
    /// characters of dataPath are cut, then the last path segment is dropped and Documents is
    /// appended. On Android and all other platforms, the last segment of persistentDataPath or
    /// dataPath respectively is dropped and the file name is joined to its parent.
    /// </summary>
    public static string GetDocumentsFilePath(string _filename) {
        if(RuntimePlatform.IPhonePlayer == Application.platform) {
            string iosPath = Application.dataPath.Substring(0, Application.dataPath.Length - 5);

            //Remove '/Data'
            iosPath = iosPath.Substring(0, iosPath.LastIndexOf('/'));
            return Path.Combine(Path.Combine(iosPath, "Documents"), _filename);
        } else if(RuntimePlatform.Android == Application.platform) {
            string androidDirPath = Application.persistentDataPath;
         
            //cut temp file path
            androidDirPath = androidDirPath.Substring(0, androidDirPath.LastIndexOf('/'));

         
            return Path.Combine(androidDirPath, _filename);
        } else {
            string dirPath = Application.dataPath;
            dirPath = dirPath.Substring(0, dirPath.LastIndexOf('/'));
            return Path.Combine(dirPath, _filename);
        }
    }

    /// <summary>
    /// Writes the string followed by a newline to the path from GetDocumentsFilePath. The writer is
    /// closed before the stream, so buffered text is flushed.
    /// </summary>
    public static void WriteStringToDocumentFile(string _targetString, string _fileName) {
        string path = GetDocumentsFilePath(_fileName);
        FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write);
        StreamWriter sw = new StreamWriter(fs);    
        sw.WriteLine(_targetString);
        sw.Close();
        fs.Close();
    }

    /// <summary>
    /// Returns only the first line, so a string written with embedded newlines comes back cut at
    /// the first one. A missing file gives null, and so does an empty file, through ReadLine.
    /// </summary>
    public static string ReadStringFromDocumentFile(string _fileName) {
        string path = GetDocumentsFilePath(_fileName);
        if(File.Exists(path)) {
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs);
            string tmp = sr.ReadLine();
            sr.Close();
            fs.Close();
            return tmp;
        }

        return null;
    }



    /// <summary>
    /// Serializes _dataObj with BinaryFormatter to &lt;root&gt;/&lt;_filePath&gt;.bytes, replacing
    /// any existing file; the object graph must be marked serializable or Serialize throws. The
    /// root is persistentDataPath, but a path containing "/Android/" is rebuilt as "/data/" plus
    /// the text after it, e.g. "/storage/emulated/0/Android/data/pkg/files" becomes
    /// "/data/data/pkg/files".
    /// </summary>
    public static void SaveBinaryFile(object _dataObj, string _filePath, bool isDocuRootAdd = false) {
        string saveFinalPath = string.Empty;
        
        string settingRootPath = Application.persistentDataPath;
        if(true == settingRootPath.Contains("/Android/")) {
            string[] splits = settingRootPath.Split(new string[] {"/Android/"}, StringSplitOptions.None);
            settingRootPath = string.Format("/data/{0}", splits[1]);
        }

        // _filePath may name subfolders, but File.Create does not create missing directories, so
        // they must already exist.
        saveFinalPath = string.Format("{0}/{1}.bytes", settingRootPath, _filePath);


        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        FileStream fileStream = File.Create(saveFinalPath);
        binaryFormatter.Serialize(fileStream, _dataObj);
        fileStream.Close();
    }


    /// <summary>
    /// Uses SaveBinaryFile's path rule and returns the deserialized object, or null when the file
    /// is absent; the caller must cast the result to the saved type.
    /// </summary>
    public static object LoadBinaryData(string _path, bool isDocuRootAdd = false) {
        object result_ = null;
        string path_ = string.Empty;

        string settingRootPath = Application.persistentDataPath;
        if(true == settingRootPath.Contains("/Android/")) {
            string[] splits = settingRootPath.Split(new string[] {"/Android/"}, StringSplitOptions.None);
            settingRootPath = string.Format("/data/{0}", splits[1]);
        }

        path_ = string.Format("{0}/{1}.bytes", settingRootPath, _path);


        if(false == string.IsNullOrEmpty(path_)) {
            if(true == File.Exists(path_)) {
                FileStream file = File.OpenRead(path_);
                // The whole file is read into memory and then deserialized from a MemoryStream.
                byte[] bytes = new byte[file.Length];
                int nread = file.Read(bytes, 0, (int)file.Length);
                MemoryStream m_Steam = new MemoryStream(bytes);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter outStream = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                result_ = outStream.Deserialize(m_Steam);
                file.Close();
            }
        }

        return result_;
    }

    /// <summary>
    /// Uses the same root and .bytes suffix as SaveBinaryFile; a missing file is silently ignored.
    /// </summary>
    public static void DeleteBinaryFile(string _path, bool isDocuRootAdd = false) {
        string delPath = string.Empty;

        string settingRootPath = Application.persistentDataPath;
        if(true == settingRootPath.Contains("/Android/")) {
            string[] splits = settingRootPath.Split(new string[] {"/Android/"}, StringSplitOptions.None);
            settingRootPath = string.Format("/data/{0}", splits[1]);
        }

        delPath = string.Format("{0}/{1}.bytes", settingRootPath, _path);

        if(false == string.IsNullOrEmpty(delPath)) {
            if(true == File.Exists(delPath)) {
                File.Delete(delPath);
            }
        }
    }

    /// <summary>
    /// Writes the raw bytes directly under persistentDataPath using the name as given, overwriting
    /// any existing file. No Android root rewrite or suffix is applied, unlike the .bytes helpers,
    /// so on those devices these files sit in a different folder.
    /// </summary>
    public static void SaveFilePersistentDataPath(byte[] _fileBytes, string _fileName) {
        string filePath = string.Format("{0}/{1}", Application.persistentDataPath, _fileName);
        File.WriteAllBytes(filePath, _fileBytes);
    }


    /// <summary>
    /// Deletes a file written by SaveFilePersistentDataPath; an absent file is ignored.
    /// </summary>
    public static void DeletePersistentDataPathFile(string _fileName) {
        string filePath = string.Format("{0}/{1}", Application.persistentDataPath, _fileName);
        if(false == string.IsNullOrEmpty(filePath)) {
            if(true == File.Exists(filePath)) {
                File.Delete(filePath);
            }
        }
    }

    /// <summary>
    /// Builds a 3x3 fully transparent RGBA32 texture without mipmaps only once and returns that
    /// same instance to all callers, so edits to it show everywhere it is used. Apply uploads the
    /// pixels so the texture can be drawn.
    /// </summary>
    public static Texture2D GetEmptyTexture() {
        if(null == emptyTexture_) {
            emptyTexture_ = new Texture2D(3, 3, TextureFormat.RGBA32, false);
            Color [] clearArray = new Color[3 * 3];
            for(int i = 0, max = 9 ; i < max ; ++i){
                clearArray[i] = Color.clear;
            }
            emptyTexture_.SetPixels(0,0,3,3,clearArray);
            emptyTexture_.Apply();
        }

        return emptyTexture_;
    }

    /// <summary>
    /// Returns RRGGBB without alpha. The Color32 conversion clamps each channel to 0–1 and scales
    /// it to 0–255, e.g. (1, 0, 0, 0.5) gives "FF0000".
    /// </summary>
    public static string ConvertColorToHex(Color _color) {
        Color32 col = _color;
        return string.Format("{0:X2}{1:X2}{2:X2}", col.r, col.g, col.b);
    }

    /// <summary>
    /// Gives the same RRGGBB output for a Color32, ignoring alpha.
    /// </summary>
    public static string ConvertColor32ToHex(Color32 _color) {
        return string.Format("{0:X2}{1:X2}{2:X2}", _color.r, _color.g, _color.b);
    }

    /// <summary>
    /// Picks a crop of the texture, in texture pixels and centered, that has the UI's aspect ratio.
    /// A landscape texture is fitted by height; a square or portrait one is fitted by width.
    /// </summary>
    public static Rect GetImageAutoFitClipCenter(Vector2 _uiSize, Vector2 _textureSize) {
        if(_textureSize.x > _textureSize.y) {
            return GetImageFitHeightRect(_uiSize, _textureSize);
        } else {
            return GetImageFitWidthRect(_uiSize, _textureSize);
        }
    }

    //Get Resize rect for adjusting the Image ratio
    public static Rect GetImageFitWidthRect(Vector2 _uiSize, Vector2 _textureSize) {
        // Starts with the full texture width and a height matching the UI aspect, then shrinks
        // both in 10% steps until the height fits. E.g. UI 100x200 and texture 300x400 give ratio
        // 3 and heights 600, 540, 480, 420, 360, so the scale is 0.6, the size 180x360 and the
        // origin (60, 20). Because the scale moves in 0.1 steps, the crop can be smaller than the
        // largest one that would fit.
        Vector2 halfTextureSize = new Vector2(_textureSize.x * 0.5f, _textureSize.y * 0.5f);

        float hwRatio = _textureSize.x / _uiSize.x;
        float autoFitClipHeightSize = 1.0f;

        while(_uiSize.y * hwRatio * autoFitClipHeightSize > _textureSize.y) {
            autoFitClipHeightSize -= 0.1f;
        }

        Vector2 autoFitSizeWidthDelta = new Vector2(_textureSize.x * autoFitClipHeightSize, (int)(_uiSize.y * hwRatio * autoFitClipHeightSize));
        return new Rect(new Vector2(halfTextureSize.x - autoFitSizeWidthDelta.x * 0.5f, halfTextureSize.y - autoFitSizeWidthDelta.y * 0.5f), autoFitSizeWidthDelta);
    }

    /// <summary>
    /// Does the width fit with the axes swapped: full height first, then width shrunk in 10% steps.
    /// E.g. UI 200x100 and texture 400x300 give ratio 3 and widths 600 down to 360, so the scale is
    /// 0.6, the size 360x180 and the origin (20, 60).
    /// </summary>
    public static Rect GetImageFitHeightRect(Vector2 _uiSize, Vector2 _textureSize) {
        Vector2 halfSize = new Vector2(_textureSize.x * 0.5f, _textureSize.y * 0.5f);

        float whRatio = _textureSize.y / _uiSize.y;
        float autoFitClipWidthSize = 1.0f;


        while(_uiSize.x * whRatio * autoFitClipWidthSize > _textureSize.x) {
            autoFitClipWidthSize -= 0.1f;
        }

        Vector2 autoFitSizeHeightDelta = new Vector2((int)(_uiSize.x * whRatio * autoFitClipWidthSize), _textureSize.y * autoFitClipWidthSize);
        return new Rect(new Vector2(halfSize.x - autoFitSizeHeightDelta.x * 0.5f, halfSize.y - autoFitSizeHeightDelta.y*0.5f), autoFitSizeHeightDelta);
    }

    /// <summary>
    /// Returns one value per declared name, so aliases sharing a value appear more than once. A
    /// non-enum T is logged and yields null, which callers must check before iterating.
    /// </summary>
    public static IEnumerable<T> GetEnumValues<T>() where T : struct, IConvertible {
        if(false == typeof(T).IsEnum) {
            GOSLog.LogError("GetEnumValues is only use 'Enum Type'.");
            return null;
        }

        return Enum.GetValues(typeof(T)).Cast<T>();
    }

    /// <summary>
    /// Counts declared names the same way, aliases included; a non-enum T is logged and gives 0.
    /// </summary>
    public static int GetEnumCount<T>() where T : struct, IConvertible {
        if(false == typeof(T).IsEnum) {
            GOSLog.LogError("GetEnumValues is only use 'Enum Type'.");
            return 0;
        }

        return Enum.GetValues(typeof(T)).Length;
    }


    /// <summary>
    /// Packs the address bytes, in network order, into a uint using the device's byte order, so on
    /// a little-endian device the first octet becomes the lowest byte. An IPv6 address contributes
    /// only its first four bytes. Unparsable text throws FormatException.
    /// </summary>
    public static uint ConvertIPAdressToUINT(string _ipAddress) {
        return BitConverter.ToUInt32(IPAddress.Parse(_ipAddress).GetAddressBytes(), 0);
    }

    /// <summary>
    /// Resolves the host through DNS and returns the text of the last entry in AddressList. An
    /// empty list returns the host name unchanged, and DNS failures propagate as exceptions.
    /// </summary>
    static public string GetAddressByHostName(string _hostName) {
        string _adr = _hostName;
        IPHostEntry _ip = Dns.GetHostEntry(_hostName);
        for (int i = 0; i < _ip.AddressList.Length; i++) {
            _adr = _ip.AddressList[i].ToString();
        }
        return (_adr);
    }

    /// <summary>
    /// Returns the legacy Network.player address, or the loopback default when that address is
    /// empty.
    /// </summary>
    public static string GetLocalAddress() {
        string DEFAULT_LOCAL_IP = "127.0.0.1";
        return Network.player.ipAddress.Equals(string.Empty) ? DEFAULT_LOCAL_IP : Network.player.ipAddress;
    }

    /// <summary>
    /// Fills the static dictionary on the first call and afterward returns that same live instance,
    /// so entries a caller adds or removes persist for every later caller. Values are strings, and
    /// bools read "True" or "False".
    /// </summary>
    public static Dictionary<string, string> GetHardwareSpec() {
        if(0 >= dicHardwareSpec_.Count) {
            dicHardwareSpec_.Add("deviceModel", SystemInfo.deviceModel);
            dicHardwareSpec_.Add("maxTextureSize", SystemInfo.maxTextureSize.ToString());
            dicHardwareSpec_.Add("graphicsMemorySize", SystemInfo.graphicsMemorySize.ToString());
            dicHardwareSpec_.Add("graphicsShaderLevel", SystemInfo.graphicsShaderLevel.ToString());
            dicHardwareSpec_.Add("supportsImageEffects", SystemInfo.supportsImageEffects.ToString());
            dicHardwareSpec_.Add("supportsRenderTextures", SystemInfo.supportsRenderTextures.ToString());
            dicHardwareSpec_.Add("supportsComputeShaders", SystemInfo.supportsComputeShaders.ToString());
        }

        return dicHardwareSpec_;
    }

    /// <summary>
    /// Makes sure the dictionary is filled, then looks the key up case-sensitively; an unknown key
    /// gives an empty string.
    /// </summary>
    public static string GetHardwareSpec(string _key) {
        if(0 >= dicHardwareSpec_.Count) {
            Dictionary<string, string> specItem = GetHardwareSpec();
        }

        if(false == dicHardwareSpec_.ContainsKey(_key)) {
            return string.Empty;
        }

        return dicHardwareSpec_[_key];
    }

    /// <summary>
    /// Front maps to its own card count, Middle and Back share one count, and any other value gives
    /// 0.
    /// </summary>
    public static int GetHandLineCardCount(int _targetType) {
        int retVal = 0;
        switch(_targetType) {
        case (int)GameDefines.HandLine.Front:
            retVal = GameDefines.HandLineCardCount.Front;
            break;
        case (int)GameDefines.HandLine.Middle:
        case (int)GameDefines.HandLine.Back:
            retVal = GameDefines.HandLineCardCount.MiddleBack;
            break;
        }

        return retVal;
    }

    /// <summary>
    /// 혹시나 등록되는 자릿수가 맞지 않을 수 있기 때문에 array length로 함
    /// </summary>
    /// <param name="_applyImageArray">Apply image array.</param>
    /// <param name="_numberImageList">Number image list.</param>
    /// <param name="_money">Money.</param>
    public static void SetMoneyImageText(Image[] _applyImageArray, Sprite[] _numberImageList, object _money) {
        // Fills the images from the ones digit upward: with four images and 1234, index 0 gets 4,
        // index 1 gets 3, index 2 gets 2 and index 3 gets 1. Extra images get digit 0, and digits
        // beyond the array length are dropped. _money must print as an integer, and
        // _numberImageList must hold at least ten sprites indexed by digit.
        long convertLng = Convert.ToInt64(_money.ToString());
        int reverseCnt = _applyImageArray.Length - 1;
        long applyVal = 0;
        for(int i = 0 ; i < _applyImageArray.Length ; ++i) {
            applyVal = convertLng % 10;
            _applyImageArray[i].sprite = _numberImageList[(int)applyVal];
            convertLng = convertLng / 10;
            --reverseCnt;
        }
    }

    /// <summary>
    /// Reports whether an object is still usable: a UnityEngine.Object counts only while it is not
    /// destroyed, and anything else while it is not null.
    /// </summary>
    private static bool isObjectExist(object _targetObj) {
        // ** NOTE ** 
        // Needs check first UnityEngine.Object! : void * can't convert Object
        // UnityEngine.Object is missing can't accept == null (override ==)
        // have Destory Object -> UnityEngine.Object missing layer -> accept == null, return true 
        if(_targetObj is UnityEngine.Object) {
            if(!_targetObj.Equals(null)) {
                return true;
            } else {
                return false;
            }
        } else {
            if(null != _targetObj) {
                return true;
            } else {
                return false;
            }
        }
    }

    /// <summary>
    /// True only for a non-null delegate whose Target still exists. A delegate to a static method
    /// has a null Target, so it is reported as missing. For a multicast delegate, only the last
    /// subscriber's target is checked.
    /// </summary>
    public static bool isCallbackExist(Action _targetAct) {
        if(null != _targetAct) {
            return isObjectExist(_targetAct.Target);
        }

        return false;
    }

    /// <summary>
    /// Applies the same target check to one-argument callbacks.
    /// </summary>
    public static bool isCallbackExist<T>(Action<T> _targetAct) {
        if(null != _targetAct) {
            if(true == isObjectExist(_targetAct.Target)) {
                return true;
            } else {
                //reset callback
                _targetAct = null;
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Applies the same target check to two-argument callbacks.
    /// </summary>
    public static bool isCallbackExist<T, T1>(Action<T, T1> _targetAct) {
        if(null != _targetAct) {
            if(true == isObjectExist(_targetAct.Target)) {
                return true;
            } else {
                //reset callback
                _targetAct = null;
                return false;
            }
        }

        return false;
    }

    public static bool isCallbackExist<T, T1, T2>(Action<T, T1, T2> _targetAct) {
        if(null != _targetAct) {
            return isObjectExist(_targetAct.Target);
        }

        return false;
    }

    public static bool isCallbackExist<T, T1, T2, T3>(Action<T, T1, T2, T3> _targetAct) {
        if(null != _targetAct) {
            return isObjectExist(_targetAct.Target);
        }

        return false;
    }

    public static string GetCsEmailAddress() {
        return "cs@helpdesk.example";
    }

    /// <summary>
    /// Appends lines for device model, SDK version, app version and user id after the fixed form
    /// text, each written as "-label: value" plus a newline. The NativoMgr and ServerConnectMgr
    /// instances, including UserGameInfo, must already exist, or building the text throws.
    /// </summary>
    public static string GetCsEmailTemplate() {
        string retVal = 
@"※ Jika judul atau informasi perangkat dimodifikasi, informasi mengenai pertanyaan tidak dapat diproses.

Isi bagian dibawah ini.
A.E - mail: 
B.Isi pertanyaan: 
(Isi bagian dibawah ini jika bertanya tentang pembayaran item)
C.Item dibeli: 
D.Tanggal pembelian item: 
E.E - mail Pembayaran: 

*Device Info.
";
        retVal = string.Format("{0}-model: {1}\n", retVal, SystemInfo.deviceModel);
        retVal = string.Format("{0}-api level: {1}\n", retVal, NativoMgr.Instance.sdkVersion);
        retVal = string.Format("{0}-vn: {1}\n", retVal, ServerConnectMgr.Instance.AppVer);
        retVal = string.Format("{0}-capsa ID: {1}\n", retVal, ServerConnectMgr.Instance.UserGameInfo.uid);
        return retVal;
    }
}
