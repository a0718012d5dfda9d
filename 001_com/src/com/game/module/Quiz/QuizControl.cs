/*
 * Routes one network module's messages for the quiz feature. NetListener maps each command number
 * to a handler, and each handler decodes its message type from the data's memory stream and hands
 * it to the QuizMode singleton. Every command number equals 46 × 256 plus the handler's suffix,
 * for example 11786 = 11776 + 10 for Fun_46_10. The three public methods go the other way,
 * encoding requests with Module_46 and sending them over AppNet.gameNet.
 */
using com.game.module.test;
using Proto;

namespace com.game.module.Quiz
{
    class QuizControl:BaseControl<QuizControl>
    {
        protected override void NetListener()
        {
		    AppNet.main.addCMD(11777u, Fun_46_1);
		    AppNet.main.addCMD(11778u, Fun_46_2);
		    AppNet.main.addCMD(11779u, Fun_46_3);
		    AppNet.main.addCMD(11780u, Fun_46_4);
		    AppNet.main.addCMD(11781u, Fun_46_5);
		    AppNet.main.addCMD(11786u, Fun_46_10);
		    AppNet.main.addCMD(11787u, Fun_46_11);
		    AppNet.main.addCMD(11788u, Fun_46_12);
	    }

	    void Fun_46_1(com.net.interfaces.INetData data)
	    {
		    QuizQuizInfoMsg_46_1 msg = new QuizQuizInfoMsg_46_1();
		    msg.read(data.GetMemoryStream());
		    Singleton<QuizMode>.Instance.UpdateQuizInfo(msg);
		}
		/// <summary>
		/// Passes only the result and gold fields on, not the whole message.
		/// </summary>
		void Fun_46_2(com.net.interfaces.INetData data)
		{
		    QuizQuizAnswerMsg_46_2 msg = new QuizQuizAnswerMsg_46_2();
		    msg.read(data.GetMemoryStream());
		    Singleton<QuizMode>.Instance.Answer(msg.result, msg.gold);
		}
		void Fun_46_3(com.net.interfaces.INetData data)
		{
		    QuizQuizResultMsg_46_3 msg = new QuizQuizResultMsg_46_3();
		    msg.read(data.GetMemoryStream());
		    Singleton<QuizMode>.Instance.QuizResult(msg);
		}
		void Fun_46_4(com.net.interfaces.INetData data)
		{
		    QuizRankMsg_46_4 msg = new QuizRankMsg_46_4();
		    msg.read(data.GetMemoryStream());
		    Singleton<QuizMode>.Instance.UpdateRank(msg);
		}
		void Fun_46_5(com.net.interfaces.INetData data)
		{
		    QuizFollowMsg_46_5 msg = new QuizFollowMsg_46_5();
		    msg.read(data.GetMemoryStream());
		    Singleton<QuizMode>.Instance.UpdateFollowState(msg);
		}
		void Fun_46_10(com.net.interfaces.INetData data)
		{
		    QuizQuizPrepareMsg_46_10 msg = new QuizQuizPrepareMsg_46_10();
		    msg.read(data.GetMemoryStream());
		    Singleton<QuizMode>.Instance.ReadyQuiz(msg);
		}
		void Fun_46_11(com.net.interfaces.INetData data)
		{
		    QuizQuizStartMsg_46_11 msg = new QuizQuizStartMsg_46_11();
		    msg.read(data.GetMemoryStream());
            // The start message forwards its remaining time to QuizMode.
            Singleton<QuizMode>.Instance.SetIsStart(msg.remainTime);
        }
		/// <summary>
		/// The end message reuses the start setter with a remaining time of 0.
		/// </summary>
		void Fun_46_12(com.net.interfaces.INetData data)
		{
		    QuizQuizEndMsg_46_12 msg = new QuizQuizEndMsg_46_12();
		    msg.read(data.GetMemoryStream());
		    Singleton<QuizMode>.Instance.SetIsStart(0);
		}

	    /// <summary>
	    /// Sends the chosen answer byte. The server's reply arrives through Fun_46_2.
	    /// </summary>
	    public void QuizAnswer(byte answer)
	    {
		    var ms = Module_46.write_46_2(answer);
		    AppNet.gameNet.send(ms);
	    }

		public void Send_46_4()
		{
			var ms = Module_46.write_46_4();
			AppNet.gameNet.send(ms);
		}

        /// <summary>
        /// Sends the given state byte as request 46_5. The reply is handled by Fun_46_5.
        /// </summary>
        public void Send_46_5(byte state)
        {
            var ms = Module_46.write_46_5(state);
            AppNet.gameNet.send(ms);
        }
    }
}
