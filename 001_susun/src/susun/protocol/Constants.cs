/*
 * Holds a single static protocol value, kSusunSsn, set to 100 and writable at runtime.
 */
using System.Collections;using System.Collections.Generic;using System.Text;using Thrift;using Thrift.Collections;using Thrift.Protocol;using Thrift.Transport;

namespace susun.protocol
{
  public class Constants
  {
    public static int kSusunSsn = 100;
  }

}
