/*
 * Stores a Cache object as a SQLite row through the JsonRecord base and exposes the wrapped
 * value's user id as the table's primary key.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SQLite;
using Splat;
using Fabric.Extensions;

namespace Fabric.Services.Data.Cache
{
public class CacheRecord : JsonRecord<Fabric.Model.DataObjects.Cache>
{
	public CacheRecord()
	{
	}
	
	public CacheRecord(Fabric.Model.DataObjects.Cache cache) : base(cache)
	{
	}

	[PrimaryKey]
	public Guid UserId
	{
		// The key is read from the wrapped value, and the empty setter discards any assignment.
		get { return UnNull(Value?.UserId); }
		set {  }
	}

	[Ignore]
	public Dictionary<string,object> Data
	 {
		get { return Value?.Data; }
		set {  }
	 }
	
	public override string ToString()
	{
		return this.ReportAllProperties();
	}
} 
}
