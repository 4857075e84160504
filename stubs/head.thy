(* Stand-in for the user's own head theory, the base theory of reaction networks (state, rxn,
   react, reacts, sink, rxns_univ and the lemmas the generated proofs cite) that every generated
   theory imports as "./head". The user passes the path of the real one; this empty theory only
   lets the commands run. *)
theory head imports Main begin end
