/*
 * Persists game progress in an encrypted file named rectangle under the persistent data path. Save
 * builds an XML document from GameData.instance: the best and current scores, plus one element per
 * remaining block. It encrypts the bytes with Rijndael and overwrites the file. Load reads the
 * file, decrypts it and copies the values back into the same GameData instance. Both directions
 * derive the key and IV from the same password and salt, so changing the password, the salt or the
 * derivation order makes existing save files unreadable.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Security.Cryptography;

public class SaveLoader{

	private static string password = "YOUR_SAVE_PASSWORD";

	public static void Save()
	{
		string path = Application.persistentDataPath + "/rectangle";

		XmlDocument xmlDoc = new XmlDocument();
		XmlNode d1 = xmlDoc.CreateXmlDeclaration("1.0","UTF-8",null);

		xmlDoc.AppendChild(d1);

		XmlElement saveEle = xmlDoc.CreateElement("SaveFile");
		xmlDoc.AppendChild(saveEle);

		//###################################################### 
		//USER DATA SAVE<---
		//######################################################
		XmlElement userDataEle = xmlDoc.CreateElement("UserData");
		saveEle.AppendChild(userDataEle);
		
		XmlElement userDataAttriEle = null;
		userDataAttriEle = xmlDoc.CreateElement("BestScore");
		userDataAttriEle.SetAttribute("Data",GameData.instance.bestScore.ToString());
		userDataEle.AppendChild(userDataAttriEle);
		
		userDataAttriEle = xmlDoc.CreateElement("CurrentScore");
		userDataAttriEle.SetAttribute("Data",GameData.instance.currentScore.ToString());
		userDataEle.AppendChild(userDataAttriEle);

		userDataEle = xmlDoc.CreateElement("RemainBlocks");
		saveEle.AppendChild(userDataEle);
		
		// Each block becomes a Data element with x, y and color attributes. Color is written as
		// the enum name so that Load can read it back with Enum.Parse.
		for(int i=0 ; i < GameData.instance.infors.Count ; i++)
		{
			GameData.BlockInfo info = GameData.instance.infors[i];
			
			userDataAttriEle = xmlDoc.CreateElement("Data");
			userDataAttriEle.SetAttribute("x",info.x.ToString());
			userDataAttriEle.SetAttribute("y",info.y.ToString());
			userDataAttriEle.SetAttribute("color",info.color.ToString());

			userDataEle.AppendChild(userDataAttriEle);
		}
		//######################################################
		//-->USER DATA SAVE
		//######################################################  

		MemoryStream stream = new MemoryStream();
		xmlDoc.Save(stream);
		byte[] data = Encrypt(stream.ToArray());

		// FileMode.Create replaces any earlier save file completely instead of appending to it.
		FileStream fs = new FileStream(path, FileMode.Create);
		fs.Write(data,0,data.Length);
		fs.Close();
	}

	public static void Load()
	{

		string path = Application.persistentDataPath + "/rectangle";
		// With no save file present, Load returns and leaves GameData as it was.
		if(!File.Exists (path)) return;

		FileStream fs = new FileStream(path,FileMode.Open);
		byte[] source = new byte[fs.Length];
		fs.ReadExactly(source,0,source.Length);
		fs.Close();
		
		byte[] xmlData = Decrypt(source);
		
		XmlDocument xmlDoc = new XmlDocument();
		// Setting XmlResolver to null stops the parser from resolving external DTDs or entities
		// that the file references.
		xmlDoc.XmlResolver = null;
		xmlDoc.Load(new MemoryStream(xmlData));
		XmlNode attriNode = null;
		XmlNode findNode = null;

		findNode = xmlDoc.SelectSingleNode("SaveFile/UserData");

		if(findNode != null){
			foreach(XmlNode node in findNode.ChildNodes){
				// Unknown child elements are skipped. A missing Data attribute leaves the current
				// score unchanged, while non-numeric text makes int.Parse throw a FormatException.
				if(node.Name.CompareTo("BestScore")==0)
				{
					attriNode = node.Attributes.GetNamedItem("Data");
					if(attriNode != null)
					{
						GameData.instance.bestScore = int.Parse(attriNode.InnerText);
					}
					Debug.Log("BaseScore : " + GameData.instance.bestScore);
					attriNode = null;
				}
				if(node.Name.CompareTo("CurrentScore")==0)
				{
					attriNode = node.Attributes.GetNamedItem("Data");
					if(attriNode != null)
					{
						GameData.instance.currentScore = int.Parse(attriNode.InnerText);
					}
					Debug.Log("CurrentScore : " + GameData.instance.currentScore);
					attriNode = null;
				}
			}
			
			findNode = null;
		}

		findNode = xmlDoc.SelectSingleNode("SaveFile/RemainBlocks");
		if(findNode != null){
			foreach(XmlNode node in findNode.ChildNodes){
				if(node.Name.CompareTo("Data")==0)
				{
					// Missing x, y or color attributes fall back to 0, 0 and BlockColor.None, and
					// the block is still added.
					int coorX = 0;
					int coorY = 0;
					GameEnum.BlockColor color = GameEnum.BlockColor.None;

					attriNode = node.Attributes.GetNamedItem("x");
					if(attriNode != null)
					{
						coorX = int.Parse(attriNode.InnerText);
						attriNode = null;
					}
					attriNode = node.Attributes.GetNamedItem("y");
					if(attriNode != null)
					{
						coorY = int.Parse(attriNode.InnerText);
						attriNode = null;
					}
					attriNode = node.Attributes.GetNamedItem("color");
					if(attriNode != null)
					{
						color = (GameEnum.BlockColor)System.Enum.Parse(typeof(GameEnum.BlockColor),attriNode.InnerText);
						attriNode = null;
					}

					Debug.Log("block info : " + coorX + "," + coorY + "," + color);
					// Blocks are appended to whatever infors already holds.
					GameData.instance.infors.Add(new GameData.BlockInfo(coorX,coorY,color));
				}
			}
			findNode = null;
		}
	}

	private static string Encrypt(string inputData)
	{
		byte[] encryptedBytes = Encrypt(System.Text.Encoding.Unicode.GetBytes(inputData));
		string outputData = System.Convert.ToBase64String(encryptedBytes);
		return outputData;
	}
	
	private static byte[] Encrypt(byte[] inputData)
	{
		RijndaelManaged aes = new RijndaelManaged();		
		
		// The salt is the ASCII text of the password's length in decimal, so a 10-character
		// password gives the two bytes of "10".
		byte[] salt = System.Text.Encoding.ASCII.GetBytes(password.Length.ToString());
		PasswordDeriveBytes secretKey = new PasswordDeriveBytes(password, salt);
		
		// Each GetBytes call continues from where the previous one stopped. The 32-byte key must
		// therefore be drawn before the 16-byte IV, here and in Decrypt, for the two sides to
		// match.
		ICryptoTransform cryptoTransform = aes.CreateEncryptor(secretKey.GetBytes(32), secretKey.GetBytes(16));
		
		MemoryStream memStream = new MemoryStream();
		CryptoStream cryptoStream = new CryptoStream(memStream, cryptoTransform, CryptoStreamMode.Write);
		cryptoStream.Write(inputData, 0, inputData.Length);
		// FlushFinalBlock writes the padded last block; without it the ciphertext would be cut
		// short.
		cryptoStream.FlushFinalBlock();
		
		byte[] cipherBytes = memStream.ToArray();
		
		memStream.Close();
		cryptoStream.Close();
		
		return cipherBytes;
	}
	
	private static string Decrypt(string inputData)
	{
		byte[] EncryptedData = System.Convert.FromBase64String(inputData);
		byte[] decryptedBytes = Decrypt(EncryptedData);
		
		string outputData = System.Text.Encoding.Unicode.GetString(decryptedBytes, 0, decryptedBytes.Length);
		return outputData;
	}
	
	private static byte[] Decrypt(byte[] inputData)
	{
		RijndaelManaged aes = new RijndaelManaged();
		
		byte[] salt = System.Text.Encoding.ASCII.GetBytes(password.Length.ToString());
		PasswordDeriveBytes secretKey = new PasswordDeriveBytes(password, salt);
		
		ICryptoTransform cryptoTransform = aes.CreateDecryptor(secretKey.GetBytes(32), secretKey.GetBytes(16));
		
		MemoryStream memStream = new MemoryStream(inputData);
		CryptoStream cryptoStream = new CryptoStream(memStream, cryptoTransform, CryptoStreamMode.Read);
		
		// With the default PKCS7 padding, the plaintext is never longer than the ciphertext, so
		// this buffer is large enough. ReadAtLeast fills it or stops at the end of the stream, and
		// the resize trims it. For example, 48 cipher bytes hold 40 plain bytes, so the array
		// shrinks to 40.
		byte[] plainBytes = new byte[inputData.Length];
		
		int plainLength = cryptoStream.ReadAtLeast(plainBytes , plainBytes.Length, false);
		System.Array.Resize(ref plainBytes, plainLength);
		
		memStream.Close();
		cryptoStream.Close();
		
		return plainBytes;
	}

}
