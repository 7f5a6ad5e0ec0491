using System;
using System.IO;
using UnityEngine;
using System.Security.Cryptography;

/// <summary>
/// File layout: serialised fields, then a 4-byte hash spread through them, then the whole thing
/// scrambled byte by byte.
/// </summary>
public class SaveDataManager
{
  // Increment this every time there's a breaking change to the data format
  // It doesn't have to be incremented if you're happy for players to lose their data
  // So if all you've done is add more level data to the GameManager, you can
  //  leave this value alone and the whole save game will be deleted when the
  //  player tries to play your new version.
  private const int VERSION = 1;

  // A semi-arbitrary set of values to use for deciding where the bytes of
  // the verification hash will end up in relation to the serialised game data.
  // These should fall somewhere in [0,1). Generally best to keep them spread out.
  // Changing them will end up making all player save files invalid (although they
  // will be deleted gracefully with no error).
  private readonly float[] hashSpreadValues = { 0.12f, 0.43f, 0.65f, 0.91f };

  private string SaveGameFilename
  {
    get { return System.IO.Path.Combine(Application.persistentDataPath, "cbggmft"); }
  }

  public bool Save()
  {
    // Serialise the game data to a byte stream
    byte[] serialisedData = SerialiseData();

    // Calculate some verification data
    byte[] verificationHash = CalculateHash(serialisedData);
    // The result is always 4 bytes longer than the data; Load relies on that to strip the hash.
    byte[] hashAndData = SpreadHash(serialisedData, verificationHash);

    // Scramble it all up to thwart casual save file editing
    // (the resulting file will still be easy to crack if someone wants to put in the effort)
    byte[] scrambled = new byte[hashAndData.Length];
    XOrData(hashAndData, scrambled, true);

    // Write it to disk
    bool writeOk = false;
    // FileMode.Create truncates any previous save, so a shorter new file leaves no stale tail
    // bytes.
    FileStream file = System.IO.File.Open(SaveGameFilename, FileMode.Create);
    if (file != null)
    {
      file.Write(scrambled, 0, scrambled.Length);
      file.Close();
      writeOk = true;
    }
    return writeOk;
  }

  public bool Load()
  {
    bool loadOk = false;

    if (System.IO.File.Exists(SaveGameFilename))
    {
      // Read in the scrambled file contents
      FileStream file = System.IO.File.Open(SaveGameFilename, FileMode.Open, FileAccess.Read);
      if (file != null)
      {
        byte[] scrambled = new byte[file.Length];
        int bytesRead = file.Read(scrambled, 0, scrambled.Length);
        file.Close();

        // Files under 4 bytes cannot hold the hash and are rejected before extraction, which would
        // otherwise make a negative-length array.
        if (bytesRead == scrambled.Length && scrambled.Length >= 4)
        {
          // Descramble it
          byte[] descrambled = new byte[scrambled.Length];
          // Must use the same key sequence and step order as Save, run in reverse.
          XOrData(scrambled, descrambled, false);

          // Extract the verification hash
          byte[] extractedHash;
          byte[] extractedData = ExtractAndRemoveHash(descrambled, out extractedHash);

          // Verify the contents
          byte[] calculatedHash = CalculateHash(extractedData);
          bool verificationPassed = true;
          // A mismatch in any one of the 4 hash bytes rejects the whole file.
          for (int h = 0; h < 4; h++)
          {
            if (extractedHash[h] != calculatedHash[h])
            {
              verificationPassed = false;
              break;
            }
          }

          // Deserialise the game data
          if (verificationPassed && DeserialiseData(extractedData))
          {
            loadOk = true;
          }
        }
      }
    }

    return loadOk;
  }

  public void Delete() // Erases all player progress
  {
    if (System.IO.File.Exists(SaveGameFilename))
    {
      System.IO.File.Delete(SaveGameFilename);
    }
  }

  private byte[] SerialiseData()
  {
    MemoryStream highScoresStream = new MemoryStream();
    using (BinaryWriter writer = new BinaryWriter(highScoresStream))
    {
      // The version comes first so a reader can branch on it before parsing anything else.
      writer.Write(VERSION);

      // Tutorial info
      byte tutorialByte = 0x00;
      if (GameManager.instance.Tutorial_BafflesFirstIntro)
        tutorialByte |= 1 << 0;
      if (GameManager.instance.Tutorial_BafflesSecondIntro)
        tutorialByte |= 1 << 1;
      if (GameManager.instance.Tutorial_BafflesThirdIntro)
        tutorialByte |= 1 << 2;
      if (GameManager.instance.Tutorial_SeenTheShop)
        tutorialByte |= 1 << 3;
      if (GameManager.instance.Tutorial_LeftOrBoughtTheShop)
        tutorialByte |= 1 << 4;
      if (GameManager.instance.Tutorial_RewardExplained)
        tutorialByte |= 1 << 5;
      writer.Write(tutorialByte);

      // Tutorial information
      byte tutorialHelpByte = 0x00;
      // Only the first 4 help flags fit into this byte; TutorialHelp must have at least 4 entries.
      for (int i = 0; i < 4; ++i)
      {
        if (GameManager.instance.TutorialHelp[i])
          tutorialHelpByte |= (byte)(1 << i);
      }
      writer.Write(tutorialHelpByte);


      // Rainbow tutorial
      writer.Write((byte)GameManager.instance.Tutorial_PendingTutorialState);

      // Chicken Tokens
      writer.Write(GameManager.instance.ChickenTokens);
      writer.Write(GameManager.instance.CompletedPuzzlesTotal);
      writer.Write(GameManager.instance.ShopPurchaseCount);

      // Per-level game data
      for (int i = 0; i < GameManager.instance.levelData.Length; ++i)
      {
        // Lists are written without their counts, so the reader must already hold lists of the
        // same lengths. Values over 255 are truncated to their low byte.
        for (int j = 0; j < GameManager.instance.levelData[i].currentChickens.Count; ++j)
        {
          int chickenIndex = GameManager.instance.levelData[i].currentChickens[j];
          byte b = (byte)chickenIndex;
          writer.Write(b);
        }

        for (int j = 0; j < GameManager.instance.levelData[i].hintsSpent.Count; ++j)
        {
          int hint = GameManager.instance.levelData[i].hintsSpent[j];
          byte b = (byte)hint;
          writer.Write(b);
        }

        // Bits 0 to 2 hold unlocked, pending reveal and revealed; the reader uses the same bits.
        byte cardInfo = 0x00;
        if (GameManager.instance.levelData[i].cardUnlocked)
          cardInfo |= (1 << 0);
        if (GameManager.instance.levelData[i].cardPendingReveal)
          cardInfo |= (1 << 1);
        if (GameManager.instance.levelData[i].cardRevealed)
          cardInfo |= (1 << 2);
        writer.Write(cardInfo);
      }

      writer.Write(GameManager.instance.musicEnabled);
    }
    return highScoresStream.ToArray();
  }

  private bool DeserialiseData(byte[] data)
  {
    try
    {
      MemoryStream highScoresStream = new MemoryStream(data);
      using (BinaryReader reader = new BinaryReader(highScoresStream))
      {
        // Counts the bytes consumed so a file with trailing data can be rejected at the end.
        int totalSize = 0;

        int version = reader.ReadInt32();
        totalSize += sizeof(int);

        // Any other version is passed on instead of being parsed with this layout.
        if (version != VERSION)
        {
          return DeserialiseData_DeprecatedVersion(version, data);
        }

        // Tutorial info
        byte tutorialByte = reader.ReadByte();
        totalSize += sizeof(byte);
        GameManager.instance.Tutorial_BafflesFirstIntro = (tutorialByte & (1 << 0)) == 0x00 ? false : true;
        GameManager.instance.Tutorial_BafflesSecondIntro = (tutorialByte & (1 << 1)) == 0x00 ? false : true;
        GameManager.instance.Tutorial_BafflesThirdIntro = (tutorialByte & (1 << 2)) == 0x00 ? false : true;
        GameManager.instance.Tutorial_SeenTheShop = (tutorialByte & (1 << 3)) == 0x00 ? false : true;
        GameManager.instance.Tutorial_LeftOrBoughtTheShop = (tutorialByte & (1 << 4)) == 0x00 ? false : true;
        GameManager.instance.Tutorial_RewardExplained = (tutorialByte & (1 << 5)) == 0x00 ? false : true;

        byte tutorialHelpByte = reader.ReadByte();
        totalSize += sizeof(byte);
        for (int i = 0; i < 4; ++i)
        {
          GameManager.instance.TutorialHelp[i] = (tutorialHelpByte & (byte)(1 << i)) == 0x00 ? false : true;
        }

        // Rainbow tutorial
        GameManager.instance.Tutorial_PendingTutorialState = (GameManager.PendingTutorialStateType)reader.ReadByte();
        totalSize += sizeof(byte);

        // Chicken Tokens
        GameManager.instance.ChickenTokens = reader.ReadInt32();
        totalSize += sizeof(int);
        GameManager.instance.CompletedPuzzlesTotal = reader.ReadInt32();
        totalSize += sizeof(int);
        GameManager.instance.ShopPurchaseCount = reader.ReadInt32();
        totalSize += sizeof(int);

        // Per-level game data
        for (int i = 0; i < GameManager.instance.levelData.Length; ++i)
        {
          // Reads as many bytes as each list currently holds, so the level data must already exist
          // with its final lengths before Load.
          for (int j = 0; j < GameManager.instance.levelData[i].currentChickens.Count; ++j)
          {
            GameManager.instance.levelData[i].currentChickens[j] = reader.ReadByte();
            totalSize += sizeof(byte);
          }

          for (int j = 0; j < GameManager.instance.levelData[i].hintsSpent.Count; ++j)
          {
            GameManager.instance.levelData[i].hintsSpent[j] = reader.ReadByte();
            totalSize += sizeof(byte);
          }

          byte cardInfo = reader.ReadByte();
          totalSize += sizeof(byte);
          GameManager.instance.levelData[i].cardUnlocked = (cardInfo & (1 << 0)) == 0x00 ? false : true;
          GameManager.instance.levelData[i].cardPendingReveal = (cardInfo & (1 << 1)) == 0x00 ? false : true;
          GameManager.instance.levelData[i].cardRevealed = (cardInfo & (1 << 2)) == 0x00 ? false : true;
        }
        
        GameManager.instance.musicEnabled = reader.ReadBoolean();
        totalSize += sizeof(bool);

        // A size mismatch means the level layout changed since the save, so the load fails and
        // nothing more is read.
        if (totalSize != data.Length)
        {
          return false;
        }
      }
    }
    catch
    {
      // It's not worth particularly deeply detailed error detection, so ignore any errors occurring during deserialisation
      // These will be caught by the verification portion of the loading process, so we're still safe
      return false;
    }
    return true;
  }

  private bool DeserialiseData_DeprecatedVersion(int version, byte[] data)
  {
    // NOTE: If things go wrong in here, the load will throw an exception. Just ignore it
    //       and declare failure. We'll catch this in the calling function.
    return false;
  }
    
  

  /// <summary>
  /// Each output byte is XORed with a rolling key and then offset by the previous plain byte, so a
  /// change in one byte also alters the next. Going backwards subtracts first and then XORs, so the
  /// plain byte is ready to act as the next offset.
  /// </summary>
  private void XOrData(byte[] src, byte[] dst, bool forwards)
  {
    byte k = (byte)0x7f;
    byte prev = (byte)0x00;
    for (int i = 0; i < src.Length; ++i)
    {
      if (forwards)
      {
        dst[i] = (byte)(src[i] ^ k);
        dst[i] = (byte)(dst[i] + prev);
        prev = src[i];
      }
      else
      {
        dst[i] = (byte)(src[i] - prev);
        dst[i] = (byte)(dst[i] ^ k);
        prev = dst[i];
      }
      // Key steps mod 256: 0x7f (127) becomes (127*53+167) mod 256 = 134.
      k = (byte)(k * 53 + 167);
    }
  }

  /// <summary>
  /// Four independent byte sums, each wrapping mod 256. An empty input gives all zeros.
  /// </summary>
  private byte[] CalculateHash(byte[] data)
  {
    byte[] hash = new byte[4];
    for (int i = 0; i < data.Length; ++i)
    {
      hash[0] += (byte)(data[i] * (byte)(173) + (byte)(101));
      hash[1] += (byte)(data[i] * (byte)(241) + (byte)(47));
      hash[2] += (byte)(data[i] * (byte)(71) + (byte)(239));
      hash[3] += (byte)(data[i] * (byte)(127) + (byte)(199));
    }
    return hash;
  }

  private byte[] SpreadHash(byte[] data, byte[] hash)
  {
    byte[] result = new byte[data.Length + 4];
    int rh = 0;
    for (int h = 0; h <= 4; h++)
    {
      // Each hash byte goes after the data prefix at that fraction of the length. With 20 data
      // bytes the cuts fall at 2, 8, 13 and 18, so hash byte h sits at index cut+h.
      int end = (h == 4) ? data.Length : Mathf.Min(data.Length, (int)(hashSpreadValues[h] * data.Length));
      int len = end - rh;
      if (len > 0)
      {
        // The destination is shifted by h because h hash bytes already sit ahead of this chunk.
        Array.Copy(data, rh, result, rh + h, len);
        rh += len;
      }
      if (h < 4)
        result[rh + h] = hash[h];
    }
    return result;
  }

  private byte[] ExtractAndRemoveHash(byte[] data, out byte[] hash)
  {
    hash = new byte[4];
    byte[] result = new byte[data.Length - 4];
    int rh = 0;
    for (int h = 0; h <= 4; h++)
    {
      // Cuts are worked out from the data length without the hash, matching the lengths SpreadHash
      // used, so the positions line up.
      int end = (h == 4) ? result.Length : Mathf.Min(result.Length, (int)(hashSpreadValues[h] * result.Length));
      int len = end - rh;
      if (len > 0)
      {
        Array.Copy(data, rh + h, result, rh, len);
        rh += len;
      }

      if (h < 4)
        hash[h] = data[rh + h];
    }
    return result;
  }
}
