/*
 * Saves and loads a UserData record as XML in a fixed file under Application.persistentDataPath,
 * writing the same serialized record on ten lines. Awake sets the folder that FirstSave, Save and
 * Load all use. Start creates the file with placeholder values only if it is missing. Save
 * overwrites the file with new values, and Load reads ten lines back into myData, one record per
 * line. OnGUI offers save and load buttons and shows the status and fields of the loaded records.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization; 
using System.Text;

[System.Serializable]
public class TestData {	public string Test1;	public string Test2;	public float Test3;	public int Test4;}

[System.Serializable]
public class UserData {  public TestData _iUser = new TestData();}

[System.Serializable]
public class XML : MonoBehaviour {
	/// <summary>
	/// OnGUI shows this text: NONE until Start runs, then FSave after the file is created, or
	/// Saved.
	/// </summary>
	private string status = "NONE";
	/// <summary>
	/// myData needs at least ten slots, since Load fills indices 0 to 9.
	/// </summary>
	private string _FileLocation;	private string _FileName = "TestData.xml";	private object _data;	public UserData[] myData;	private UserData tempData = new UserData();	public int i;
	public int ShowData;
	private string c1;
	private string c2;    private float c3;    private int c4;
	
	public virtual void Awake () 
	{
		_FileLocation = Application.persistentDataPath;
	}
	
	public virtual void Start () 
	{
		FirstSave();
	}
	
	public StreamWriter streamWriter;
	
	public virtual void FirstSave ()
	{
		
		tempData._iUser.Test1 = "?";
		tempData._iUser.Test2 = "?";
		tempData._iUser.Test3 = 0.0f;
		tempData._iUser.Test4 = 0;
		
		FileInfo fileInfo = new FileInfo(_FileLocation + "/" + _FileName);
		
		// An existing file is left as it is, so earlier saves survive a restart.
		if(!fileInfo.Exists)
		{
			streamWriter = fileInfo.CreateText();
			_data = SerializeObject(tempData);
			
			for(i=0;i<10;i++)
			{
				streamWriter.WriteLine(_data);
			}
			// The status is drawn in OnGUI.
			status = "FSave";
			streamWriter.Close();
		}
		else
		{
			status = "Saved";
		}
		
	}

	public virtual void Save (string sc1, string sc2, float sc3, int sc4)
	{
		//Test1, Test2, Test3, Test4これを変更してセーブする
		  
		tempData._iUser.Test1 = sc1;  
		tempData._iUser.Test2 = sc2;  
		tempData._iUser.Test3 = sc3;  
		tempData._iUser.Test4 = sc4;
		
		FileInfo fileInfo = new FileInfo(_FileLocation + "/" + _FileName);
		
		StreamWriter _streamWriter = null;
		
		// CreateText truncates any existing file, so each save replaces all ten lines.
		_streamWriter = fileInfo.CreateText();
		_data = SerializeObject(tempData);
		
		for(i=0;i<10;i++)
		{
			_streamWriter.WriteLine(_data);
		}
		status = "Saved";	
		_streamWriter.Close();
	}

	public virtual void Load ()
	{
		StreamReader _streamReader = File.OpenText(_FileLocation + "/" + _FileName);
		try
		{
			// Each line holds one whole record, which holds because SerializeObject writes
			// unindented XML.
			for(i=0;i<10;i++)
			{
				_data = _streamReader.ReadLine();
				myData[i] = (DeserializeObject((string)_data) as UserData);
			}
		}
		finally
		{
			_streamReader.Close();
		}
	}
	
	public GUISkin guiSkin;
	
	public virtual void OnGUI ()
	{
		GUI.skin = guiSkin;
		if(GUI.Button(new Rect(10,150+10,150,50),"save")) 
		{
			Save("Test1","测试2",1.23f,50);
		}
		
		if(GUI.Button(new Rect(160,150+10,150,50),"load")) 
		{
			Load();
			// This is set only after Load, so the labels below read filled myData entries.
			ShowData = 1;
		}
		
		if(ShowData == 1)
		{
			GUI.Label(new Rect(10,200+10,50,25),myData[0]._iUser.Test1);
			GUI.Label(new Rect(60,200+10,50,25),myData[0]._iUser.Test2);
			GUI.Label(new Rect(110,200+10,50,25),myData[0]._iUser.Test3+"");
			GUI.Label(new Rect(160,200+10,50,25),myData[0]._iUser.Test4+"");
			GUI.Label(new Rect(10,225+10,50,25),myData[1]._iUser.Test1);
			GUI.Label(new Rect(60,250+10,50,25),myData[2]._iUser.Test2);
			GUI.Label(new Rect(110,275+10,50,25),myData[3]._iUser.Test3+"");
			GUI.Label(new Rect(160,300+10,50,25),myData[4]._iUser.Test4+"");
		}
		GUI.Label(new Rect(170,160+10,150,50),status+"");
	}
	
    public virtual string UTF8ByteArrayToString(byte[] characters) 
    {
         UTF8Encoding encoding = new UTF8Encoding();
         string constructedString = encoding.GetString(characters);
         return (constructedString);
    }

    public virtual byte[] StringToUTF8ByteArray(string pXmlString)
    {
         UTF8Encoding encoding = new UTF8Encoding();
         byte[] byteArray = encoding.GetBytes(pXmlString);
         return byteArray;
    }

    public virtual string SerializeObject(object pObject) {
         string XmlizedString = null;
         MemoryStream memoryStream = new MemoryStream();
         XmlSerializer xs = new XmlSerializer(typeof(UserData));
         XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);

         xs.Serialize(xmlTextWriter, pObject);
         // The bytes written to the memory stream are read back as a UTF-8 string.
         memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
         XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
         
         return XmlizedString;
    }

    public virtual object DeserializeObject(string pXmlizedString) {
         XmlSerializer xs = new XmlSerializer(typeof(UserData));
         MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
         XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
         XmlReaderSettings readerSettings = new XmlReaderSettings();
         // A null resolver keeps the reader from fetching external resources that the XML
         // references.
         readerSettings.XmlResolver = null;
         
         return xs.Deserialize(XmlReader.Create(memoryStream, readerSettings));
    }
}
