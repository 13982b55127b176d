/*
 * Turns a timestamp string of the form year-month-day hour:minute:second into a DateTime.
 */
using UnityEngine;
using System;


public class HomeSceneContent_V3 {


	//------------------------------------------------------------------
	// <summary>
	// 0000-00-00 00:00:00の形式を、new Date(0000, 00, 00, 00, 00, 00)の形式に変更します.
	// </summary>
	//------------------------------------------------------------------
	public static DateTime ToDataTime(String dateTimeString)
	{
		String date = dateTimeString.Split(' ')[0];
		String time = dateTimeString.Split(' ')[1];
		
		String year = date.Split('-')[0];
		String month = date.Split('-')[1];
		String day = date.Split('-')[2];
		
		String hour = time.Split(':')[0];
		String min = time.Split(':')[1];
		String sec = time.Split(':')[2];
		
		// Each part goes through int.Parse, so leading zeros are accepted. A missing space, dash
		// or colon throws IndexOutOfRangeException, and parts that are not numbers or are out of
		// range throw from int.Parse or the DateTime constructor.
		DateTime dt = new DateTime(int.Parse(year), int.Parse(month), int.Parse(day), int.Parse(hour), int.Parse(min), int.Parse(sec));
		
		return dt;
	}
}
