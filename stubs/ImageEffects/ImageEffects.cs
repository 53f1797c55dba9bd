// Stand-in for the Standard Assets image effects; filled in with the engine stand-in.
