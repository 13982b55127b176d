/*
 * Reads a length-prefixed binary table into typed records. Each record object comes from a factory
 * the caller supplies and fills itself from its own slice of the buffer. The two wrappers fetch
 * the bytes either through FileLoader or from Unity Resources, then run the same parser.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class TextAccess {

	/** データセット	*/
	public interface TextStructInterface
	{
		void create(byte[] buffer, int offset,int size);
	}

	public delegate object createObject();
    

	/**
	 * テキストファイル読み込み
	 */
	public static T[] loadText<T>(byte[] buffer,createObject del) where T : TextStructInterface
	{
		if(buffer == null){return null;}
		// The layout is a 32-bit record count, then for each record a 32-bit number, a 32-bit byte
		// length and the record body. BitConverter reads these in the machine's byte order.
		int num = BitConverter.ToInt32(buffer,0);		//パラメータ総数
		List<T> list = new List<T>();

		int	offset = 4;

        int no, len=0;
		for(int i=0;i<num;i++)
		{
			// The factory must return an object of type T, otherwise the cast throws.
			T param = (T)del();
            no = BitConverter.ToInt32(buffer, offset); offset += 4;
            len = BitConverter.ToInt32(buffer, offset); offset += 4;
            // When the record number is 0, the body starts two bytes earlier and overlaps the
            // upper half of the length field. For example, a first record at offset 4 has its body
            // at 10 instead of 12.
            if(no == 0)
            {
                offset -= 2;
            }
			param.create(buffer,offset,len);
			offset += len;

			list.Add(param);
		}

		return list.ToArray();
	}
    	
	
	public static T[] loadText<T>(string path,createObject del) where T : TextStructInterface
	{
		byte[] buffer = FileLoader.load(path);
		// A null buffer from the loader is passed straight back as null, without parsing.
		if(null == buffer){ return null; }
		T[] p = loadText<T>(buffer,del);

	    //データセット		
		return p;
	}
	
	public static T[] loadTextResouce<T>(string path,createObject del) where T : TextStructInterface
	{
		// Resources.Load takes paths without an extension, so "data/x.bytes" is looked up as
		// "data/x".
		TextAsset textAsset = (TextAsset)Resources.Load(Path.ChangeExtension(path,null));    
		if( textAsset == null ){ return null; }
		T[] p = loadText<T>(textAsset.bytes,del);

		//データセット		
		return p;
	}
	
}
