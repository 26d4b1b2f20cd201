/*
 * Declares what an analytics backend must provide: a Start call, single events and begin/end timed
 * events, each with optional string parameters, error reports, and user facts such as ID, age and
 * a three-valued gender.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Analytics{
	public interface IAnalytics {
		//Initialisation
		void Start();
		
		//Event functions
		void LogAppVersion(string version);
		void LogEvent(string eventName);
		void LogEvent(string eventName, IDictionary<string, string> parameters);
		
		void BeginLogEvent(string eventName);
		void BeginLogEvent(string eventName, IDictionary<string, string> parameters);
		void EndLogEvent(string eventName);
		void EndLogEvent(string eventName, IDictionary<string, string> parameters);
		
		//Error logging

		void LogError(string errorID, string message);

		//User related functions
		void LogUserID(string userID);
		void LogUserAge(int age);
		void LogUserGender(UserGender gender);
	}
	
	public enum UserGender{None, Male, Female};

}
