/*
 * Gathers the values of a group of registers, chosen by their indices into D.Regs, and reports
 * them in one event once every register in the group has signalled. Each register's event calls
 * DDICallThis, which detaches RCallBack from that register and counts down. When the count reaches
 * zero, the values are collected as strings or doubles and raised through CallBack. RCallBack and
 * DCB are public fields that are read in DDICallThis.
 */
using System; 

namespace Siemens.Automation.PMC.Driver.SEA
{ 
   public class GroupCB : MarshalByRefObject
   {
      private DDI D;
      private int[] Rs;
      public DDICallback RCallBack;
      private bool RetValStr;
   	public DDICallback DCB;
   	public int Counter;

   	public GroupCB(DDI D, int[] Rs, bool RetValStr)
   	{
   		this.D = D;
   		this.Rs = Rs;
   		this.RetValStr = RetValStr;
   		// Counter starts at the number of indices, one pending call per register; for example, Rs
   		// = {4, 7, 9} gives 3, so the group event is raised on the third call.
   		this.Counter = Rs.Length;
   	}
   
   	public void DDICallThis(Object RegisterClass, EventArgs e)
   	{
   		// Any exception is logged and not passed on, including one thrown by a subscriber, so the
   		// register that raised the event never sees it.
   		try
   		{
   			for(int i = 0 ; i < Rs.Length ; i++)
   			{ 
   				// Reference comparison finds the register that raised the event, so only its
   				// CallBack loses RCallBack.
   				if(((Register)RegisterClass)==D.Regs[Rs[i]]) 
   				{ 
   					D.Regs[Rs[i]].CallBack -= RCallBack;
   				}
   			}

   			// The result is built only on the call that brings Counter to exactly zero; any later
   			// call drives it negative and raises nothing.
   			if((--Counter)==0)
   			{
   				if (DDICallback!=null)
   				{
   					if(RetValStr)
   					{
   						// Values are read in Rs order, so element i belongs to register Rs[i],
   						// whatever order the registers finished in.
   						string[] tempArray = new string[Rs.Length];
   						for(int i = 0 ; i < Rs.Length ; i++)
   						{ 
   							D.Regs[Rs[i]].Sprintf(out tempArray[i]); 
   						}
   						DDICallback(tempArray, new EventArgs()); 				
   					}
   					else
   					{
   						double[] dTempArray = new double[Rs.Length];
   						for(int i = 0 ; i < Rs.Length ; i++)
   						{ 
   							dTempArray[i] = D.Regs[Rs[i]].dValue(); 
   						}
   						DDICallback(dTempArray, new EventArgs()); 
   					}
   					// DCB is removed right after the single raise, so it is not called again by
   					// this object.
   					DDICallback -= DCB;
   				}
   			}
   		}
   		catch (Exception ex)
   		{ System.Diagnostics.Trace.WriteLine(ex); }
   	}
      private event DDICallback DDICallback;
      /// <summary>
      /// Synchronized accessors lock this instance while a subscriber is added or removed.
      /// </summary>
      public event DDICallback CallBack
      {
   		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
         add { this.DDICallback += value; }
   		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
         remove { this.DDICallback -= value; }
      }
   }	

   /// <summary>
   /// Works the same way as GroupCB, but detaches RCallBack from each register's TOCallBack event
   /// instead of CallBack.
   /// </summary>
   public class GroupCBTO : MarshalByRefObject
   {
      private DDI D;
      private int[] Rs;
      public DDICallback RCallBack;
      private bool RetValStr;
   	public DDICallback DCB;
   	public int Counter;

   	public GroupCBTO(DDI D, int[] Rs, bool RetValStr)
   	{
   		this.D = D;
   		this.Rs = Rs;
   		this.RetValStr = RetValStr;
   		this.Counter = Rs.Length;
   	}
   
   	public void DDICallThis(Object RegisterClass, EventArgs e)
   	{
   		try
   		{
   			for(int i = 0 ; i < Rs.Length ; i++)
   			{ 
   				if(((Register)RegisterClass)==D.Regs[Rs[i]]) 
   				{ 
   					D.Regs[Rs[i]].TOCallBack -= RCallBack;
   				}
   			}

   			if((--Counter)==0)
   			{
   				if (DDICallback!=null)
   				{
   					if(RetValStr)
   					{
   						string[] tempArray = new string[Rs.Length];
   						for(int i = 0 ; i < Rs.Length ; i++)
   						{ 
   							D.Regs[Rs[i]].Sprintf(out tempArray[i]); 
   						}
   						DDICallback(tempArray, new EventArgs()); 				
   					}
   					else
   					{
   						double[] dTempArray = new double[Rs.Length];
   						for(int i = 0 ; i < Rs.Length ; i++)
   						{ 
   							dTempArray[i] = D.Regs[Rs[i]].dValue(); 
   						}
   						DDICallback(dTempArray, new EventArgs()); 
   					}
   					DDICallback -= DCB;
   				}
   			}
   		}
   		catch (Exception ex)
   		{ System.Diagnostics.Trace.WriteLine(ex); }
   	}
      private event DDICallback DDICallback;
      public event DDICallback CallBack
      {
   		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
         add { this.DDICallback += value; }
   		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
         remove { this.DDICallback -= value; }
      }
   }	
} // close namespace
